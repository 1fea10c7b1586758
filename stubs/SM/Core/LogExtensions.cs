// Replacement of an outside library (SM.Core): FrameLog, a debug log line stamped with the frame number.
using UnityEngine;

namespace SM.Core
{
    public static class LogExtensions
    {
        public static void FrameLog(this string message)
        {
            Debug.Log("[" + Time.frameCount + "] " + message);
        }
    }
}
