/*
 * The framework's frame host: a MonoBehaviour on its own GameObject, made on first use and kept
 * across scene loads, that calls the registered ticks every frame and runs delayed calls once
 * their time has passed. Delays are measured on a real-time clock, so they run on even while the
 * game's time scale is 0. While paused, neither ticks nor delayed calls run; delayed calls that
 * came due meanwhile run on the first frame after the pause ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace Elravan.Common
{
    public class UpdateProvider : MonoBehaviour, ITickScheduler
    {
        private static UpdateProvider _instance;
        private static readonly Stopwatch Clock = Stopwatch.StartNew();

        private readonly List<Action> _ticks = new List<Action>();
        private readonly List<KeyValuePair<double, Action>> _scheduled = new List<KeyValuePair<double, Action>>();

        public static UpdateProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("UpdateProvider");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<UpdateProvider>();
                }
                return _instance;
            }
        }

        public bool IsPaused { get; private set; }

        private static double Now
        {
            get { return Clock.Elapsed.TotalSeconds; }
        }

        public void Pause(bool pause)
        {
            IsPaused = pause;
        }

        public void AddTick(Action tick)
        {
            _ticks.Add(tick);
        }

        public void RemoveTick(Action tick)
        {
            _ticks.Remove(tick);
        }

        /// <summary>
        /// Calls action once, on the first frame at least delaySeconds after this call.
        /// </summary>
        public void Schedule(float delaySeconds, Action action)
        {
            _scheduled.Add(new KeyValuePair<double, Action>(Now + delaySeconds, action));
        }

        public void CancelSchedule(Action action)
        {
            _scheduled.RemoveAll(p => p.Value == action);
        }

        private void Update()
        {
            if (IsPaused)
            {
                return;
            }

            foreach (var tick in _ticks.ToArray())
            {
                if (_ticks.Contains(tick))
                {
                    tick();
                }
            }

            var now = Now;
            var due = _scheduled.FindAll(p => p.Key <= now);
            if (due.Count == 0)
            {
                return;
            }
            _scheduled.RemoveAll(p => p.Key <= now);
            foreach (var call in due)
            {
                call.Value();
            }
        }

        private void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
