using System.Collections;
using UnityEngine;

namespace UiData
{
    public static class CoroutineUtil
    {
        /// <summary>
        /// Waits in real time, so a paused game (time scale 0) does not stop the wait.
        /// </summary>
        public static IEnumerator WaitForRealSeconds(float seconds)
        {
            var end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
        }
    }
}
