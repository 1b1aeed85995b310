/*
 * Shared by the SDK stand-ins in this project (not a vendor API): answers that a device SDK would
 * send back later arrive at the start of the engine stand-in's next frame, before the scripts'
 * Update, as the device's messages to the game do; what a service is told is logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Plugins.Common
{
    internal static class StandIn
    {
        [ThreadStatic]
        private static bool _logging;

        private static readonly List<Action> Queue = new List<Action>();
        private static StandInDispatcher _dispatcher;

        /// <summary>
        /// Runs the action at the start of the next frame, as an answer from the device arrives: a
        /// new dispatcher's Start runs before that frame's Updates.
        /// </summary>
        public static void Later(Action action)
        {
            lock (Queue)
            {
                Queue.Add(action);
            }
            if (_dispatcher == null)
            {
                var go = new GameObject("[SDK stand-ins]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _dispatcher = go.AddComponent<StandInDispatcher>();
            }
        }

        /// <summary>
        /// Logs what a service was told; a log line raised while logging (a log handler that reports
        /// to the service again) is dropped.
        /// </summary>
        public static void Log(string service, string message)
        {
            if (_logging)
            {
                return;
            }
            _logging = true;
            try
            {
                Debug.Log("[" + service + " stand-in] " + message);
            }
            finally
            {
                _logging = false;
            }
        }

        internal static void RunQueued()
        {
            // What the answers queue comes on a later frame, with a new dispatcher.
            _dispatcher = null;
            Action[] actions;
            lock (Queue)
            {
                actions = Queue.ToArray();
                Queue.Clear();
            }
            foreach (var action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    [AddComponentMenu("")]
    internal class StandInDispatcher : MonoBehaviour
    {
        private void Start()
        {
            StandIn.RunQueued();
            Destroy(gameObject);
        }
    }
}
