/*
 * Runs ITask objects with a fixed number of workers. Tasks start in the order they were added, or
 * by descending Priority when the queue uses priorities (equal priorities keep their order). A task
 * added to a started queue starts as soon as a worker is free. Complete fires each time the last
 * task has finished, with that task (with the default value when the queue was empty); Error fires
 * with each failed task, and the mode decides whether the queue goes on. Tasks may finish inside
 * their own Start: the queue then starts the next one after Start returns, not from inside it.
 */
using System;
using System.Collections.Generic;

namespace Elravan.Common
{
    public class TaskQueue<T> where T : class, ITask<T>
    {
        private readonly int _maxThreads;
        private readonly bool _usePriority;
        private readonly TaskQueueMode _mode;

        private readonly List<T> _pending = new List<T>();
        private readonly List<T> _running = new List<T>();

        private bool _started;
        private bool _stopped;
        private bool _pumping;
        private bool _pumpAgain;
        private T _lastFinished;

        public event Action<T> Complete;
        public event Action<T> Error;

        public TaskQueue(int maxThreads, bool usePriority, TaskQueueMode mode)
        {
            _maxThreads = Math.Max(1, maxThreads);
            _usePriority = usePriority;
            _mode = mode;
        }

        public bool IsStarted
        {
            get { return _started; }
        }

        public int Count
        {
            get { return _pending.Count + _running.Count; }
        }

        public virtual void Add(T task)
        {
            _pending.Add(task);
            if (_started && !_stopped)
            {
                Pump();
            }
        }

        public void Start()
        {
            _started = true;
            _stopped = false;
            if (_pending.Count == 0 && _running.Count == 0)
            {
                OnComplete();
                return;
            }
            Pump();
        }

        /// <summary>
        /// Stops every running task and starts no other one. Pending tasks stay in the queue until
        /// Clear.
        /// </summary>
        public void StopImmediately()
        {
            _stopped = true;
            _started = false;
            var running = new List<T>(_running);
            _running.Clear();
            foreach (var task in running)
            {
                Detach(task);
                task.Stop();
            }
        }

        public virtual void Clear()
        {
            _pending.Clear();
        }

        public List<T> GetRunningTasks()
        {
            return new List<T>(_running);
        }

        public List<T> GetPendingTasks()
        {
            return new List<T>(_pending);
        }

        /// <summary>
        /// The first running or pending task of the given type, in the order the tasks were added.
        /// </summary>
        public TTask FindTask<TTask>() where TTask : class
        {
            foreach (var task in _running)
            {
                if (task is TTask)
                {
                    return task as TTask;
                }
            }
            foreach (var task in _pending)
            {
                if (task is TTask)
                {
                    return task as TTask;
                }
            }
            return null;
        }

        private void Pump()
        {
            if (_pumping)
            {
                _pumpAgain = true;
                return;
            }
            _pumping = true;
            try
            {
                do
                {
                    _pumpAgain = false;
                    while (_started && !_stopped && _running.Count < _maxThreads && _pending.Count > 0)
                    {
                        var task = TakeNext();
                        _running.Add(task);
                        task.Complete += OnTaskComplete;
                        task.Error += OnTaskError;
                        task.Start();
                    }
                }
                while (_pumpAgain);
            }
            finally
            {
                _pumping = false;
            }
        }

        private T TakeNext()
        {
            int index = 0;
            if (_usePriority)
            {
                for (int i = 1; i < _pending.Count; i++)
                {
                    if (_pending[i].Priority > _pending[index].Priority)
                    {
                        index = i;
                    }
                }
            }
            var task = _pending[index];
            _pending.RemoveAt(index);
            return task;
        }

        private void Detach(T task)
        {
            task.Complete -= OnTaskComplete;
            task.Error -= OnTaskError;
        }

        private void OnTaskComplete(T task)
        {
            if (!_running.Remove(task))
            {
                return;
            }
            Detach(task);
            _lastFinished = task;
            if (_running.Count == 0 && _pending.Count == 0)
            {
                OnComplete();
                return;
            }
            Pump();
        }

        private void OnTaskError(T task)
        {
            if (!_running.Remove(task))
            {
                return;
            }
            Detach(task);
            if (_mode == TaskQueueMode.ParallelTasks)
            {
                if (Error != null)
                {
                    Error(task);
                }
                if (_running.Count == 0 && _pending.Count == 0)
                {
                    OnComplete();
                    return;
                }
                Pump();
                return;
            }

            _stopped = true;
            if (_mode == TaskQueueMode.StopOnError)
            {
                StopImmediately();
            }
            if (Error != null)
            {
                Error(task);
            }
        }

        private void OnComplete()
        {
            var last = _lastFinished;
            _lastFinished = null;
            if (Complete != null)
            {
                Complete(last);
            }
        }
    }
}
