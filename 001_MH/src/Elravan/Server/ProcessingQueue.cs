/*
 * The player's line to the game server: it opens the session (SendInit) and then sends the
 * executed commands in batches, one request at a time and in order. Added items wait until a batch
 * goes out: at once when BatchSize of them are waiting, else BatchDelay milliseconds after the
 * first of them came, and in any case at every SendBatchTimerInterval seconds; SendBatch sends them
 * at once (with force even when none wait, to fetch the server's services). With auto sending off,
 * items only wait for SendBatch. Every answered batch raises BatchTaskComplete; a failed task
 * raises ProcessingTaskError and stops the queue, since the session can't go on after it.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;

namespace Elravan.Server
{
    public class ProcessingQueue
    {
        private readonly TaskQueue<IProcessingTask> _tasks = new TaskQueue<IProcessingTask>(1, false, TaskQueueMode.StopOnError);
        private readonly List<BatchItem> _items = new List<BatchItem>();
        private bool _autoSending = true;
        private bool _delayScheduled;
        private bool _timerScheduled;

        public event Action<IProcessingTask> ProcessingTaskError;
        public event Action<IProcessingTask> BatchTaskComplete;

        public ProcessingQueue(string userId, string authKey)
        {
            UserId = userId;
            AuthKey = authKey;
            _tasks.Error += OnTaskError;
            _tasks.Start();
        }

        public string UserId { get; private set; }

        public string AuthKey { get; private set; }

        public string SessionId { get; private set; }

        /// <summary>
        /// Waiting items that send a batch at once; 0 for no such limit.
        /// </summary>
        public int BatchSize { get; set; }

        /// <summary>
        /// Milliseconds an item may wait; 0 for no such limit.
        /// </summary>
        public int BatchDelay { get; set; }

        /// <summary>
        /// Seconds between timed sends; 0 for none.
        /// </summary>
        public float SendBatchTimerInterval
        {
            get { return _timerInterval; }
            set
            {
                _timerInterval = value;
                ScheduleTimer();
            }
        }
        private float _timerInterval;

        public int PendingCount
        {
            get { return _items.Count; }
        }

        public SendInitTask SendInit(string clientVersion = null)
        {
            var task = new SendInitTask(UserId, AuthKey, clientVersion);
            _tasks.Add(task);
            return task;
        }

        public void SetSessionId(string sessionId)
        {
            SessionId = sessionId;
        }

        public void SetAutoSending(bool autoSending)
        {
            _autoSending = autoSending;
            if (autoSending)
            {
                CheckAutoSend();
            }
        }

        public void AddBatchItem(BatchItem item)
        {
            _items.Add(item);
            CheckAutoSend();
        }

        /// <summary>
        /// Sends the waiting items; returns the batch task, or null when nothing waits and force
        /// is not set.
        /// </summary>
        public IProcessingTask SendBatch(bool force = false)
        {
            if (_items.Count == 0 && !force)
            {
                return null;
            }
            var task = new SendBatchTask(UserId, AuthKey, SessionId, new List<BatchItem>(_items));
            _items.Clear();
            CancelDelay();
            task.Complete += OnBatchComplete;
            _tasks.Add(task);
            return task;
        }

        /// <summary>
        /// Stops the running task and the timers; nothing is sent after this.
        /// </summary>
        public void Stop()
        {
            CancelDelay();
            if (_timerScheduled)
            {
                UpdateProvider.Instance.CancelSchedule(OnTimer);
                _timerScheduled = false;
            }
            _timerInterval = 0;
            _tasks.StopImmediately();
            _tasks.Clear();
        }

        private void CheckAutoSend()
        {
            if (!_autoSending || _items.Count == 0)
            {
                return;
            }
            if (BatchSize > 0 && _items.Count >= BatchSize)
            {
                SendBatch();
                return;
            }
            if (BatchDelay > 0 && !_delayScheduled)
            {
                _delayScheduled = true;
                UpdateProvider.Instance.Schedule(BatchDelay / 1000f, OnDelay);
            }
        }

        private void OnDelay()
        {
            _delayScheduled = false;
            if (_autoSending)
            {
                SendBatch();
            }
        }

        private void CancelDelay()
        {
            if (_delayScheduled)
            {
                UpdateProvider.Instance.CancelSchedule(OnDelay);
                _delayScheduled = false;
            }
        }

        private void ScheduleTimer()
        {
            if (_timerScheduled)
            {
                UpdateProvider.Instance.CancelSchedule(OnTimer);
                _timerScheduled = false;
            }
            if (_timerInterval > 0)
            {
                _timerScheduled = true;
                UpdateProvider.Instance.Schedule(_timerInterval, OnTimer);
            }
        }

        private void OnTimer()
        {
            _timerScheduled = false;
            if (_autoSending)
            {
                SendBatch();
            }
            ScheduleTimer();
        }

        private void OnBatchComplete(IProcessingTask task)
        {
            task.Complete -= OnBatchComplete;
            if (BatchTaskComplete != null)
            {
                BatchTaskComplete(task);
            }
        }

        private void OnTaskError(IProcessingTask task)
        {
            if (ProcessingTaskError != null)
            {
                ProcessingTaskError(task);
            }
        }
    }
}
