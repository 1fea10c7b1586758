// Replacement of an outside library (SM.Core): SafeInvoke, raising an event that may have no handler.
using System;

namespace SM.Core
{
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
