/*
 * Base of the location loading steps: the task plumbing (Complete, Error, weight and progress)
 * that each step shares, with Finish and Fail to end it. Steps that wait over frames run a
 * coroutine on the loading runner, which survives scene loads.
 */
using System;
using System.Collections;
using Elravan.Common;
using Evtedor.Initialization;
using UnityEngine;

namespace MH
{
    public abstract class LoadingTask : ITask<ILoadingTask>, ILoadingTask
    {
        private static LoadingRunner _runner;
        private Coroutine _coroutine;

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; protected set; }

        public virtual int Weight
        {
            get { return 1; }
        }

        public float Progress { get; protected set; }

        public virtual string LoadingText
        {
            get { return null; }
        }

        public string ErrorMsg { get; protected set; }

        public string ErrorCode { get; protected set; }

        public abstract void Start();

        public virtual void Stop()
        {
            if (_coroutine != null && _runner != null)
            {
                _runner.StopCoroutine(_coroutine);
                _coroutine = null;
            }
        }

        protected void Run(IEnumerator routine)
        {
            if (_runner == null)
            {
                var go = new GameObject("LoadingRunner");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<LoadingRunner>();
            }
            _coroutine = _runner.StartCoroutine(routine);
        }

        protected void Finish()
        {
            Progress = 1f;
            _coroutine = null;
            if (Complete != null)
            {
                Complete(this);
            }
        }

        protected void Fail(string message, string code)
        {
            ErrorMsg = message;
            ErrorCode = code;
            _coroutine = null;
            Debug.LogError(message);
            if (Error != null)
            {
                Error(this);
            }
        }
    }
}
