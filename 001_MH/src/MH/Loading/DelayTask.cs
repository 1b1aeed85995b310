/*
 * Waits the given seconds of real time, letting a frame or two pass between loading steps.
 */
using System.Collections;
using UnityEngine;

namespace MH
{
    public class DelayTask : LoadingTask
    {
        private readonly float _seconds;

        public DelayTask(float seconds)
        {
            _seconds = seconds;
        }

        public override void Start()
        {
            Run(Wait());
        }

        private IEnumerator Wait()
        {
            var end = Time.realtimeSinceStartup + _seconds;
            do
            {
                yield return null;
            }
            while (Time.realtimeSinceStartup < end);
            Finish();
        }
    }
}
