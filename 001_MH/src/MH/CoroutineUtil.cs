/*
 * Coroutine helpers.
 */
using System.Collections;
using UnityEngine;

namespace MH
{
    public static class CoroutineUtil
    {
        /// <summary>
        /// Waits the given seconds of real time, so a paused or slowed game time does not stretch
        /// the wait.
        /// </summary>
        public static IEnumerator WaitForRealSeconds(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
        }
    }
}
