using System;

namespace SM.Core
{
    /// <summary>
    /// Raising an event that may have no handler.
    /// </summary>
    public static class ActionExtensions
    {
        public static void SafeInvoke(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }
    }
}
