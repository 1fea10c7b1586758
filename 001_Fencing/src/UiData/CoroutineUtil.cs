using System.Collections;
using UnityEngine;

namespace UiData
{
    /// <summary>
    /// Coroutine waits that run on real time, so they end while the game is paused.
    /// </summary>
    public static class CoroutineUtil
    {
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
