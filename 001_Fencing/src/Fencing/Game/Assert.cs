using System;

namespace Fencing
{
    /// <summary>
    /// Marks a point the code should not reach: a debug build throws with the message given, a
    /// release build logs it as an error and goes on.
    /// </summary>
    internal static class Assert
    {
        public static void Throw(string message)
        {
            if (UnityEngine.Debug.isDebugBuild)
            {
                throw new InvalidOperationException(message);
            }
            UnityEngine.Debug.LogError("Assertion failed: " + message);
        }
    }
}
