/*
 * A place kept in a loading queue for tasks that are only known later: others fill its own
 * LoadingQueue before the outer queue reaches it, and when it starts it runs them all, in order,
 * completing when they have (at once when there are none) and failing with the first that fails,
 * whose error it reports as its own.
 */
using System;
using Elravan.Common;
using Evtedor.Initialization;

namespace Elravan.Gui
{
    public class BlankSpaceTask : ITask<ILoadingTask>, ILoadingTask
    {
        private ILoadingTask _failed;

        public BlankSpaceTask()
        {
            LoadingQueue = new LoadingQueue(1, false, TaskQueueMode.EmulateNWorkers);
        }

        public LoadingQueue LoadingQueue { get; private set; }

        public Action<ILoadingTask> Complete { get; set; }

        public Action<ILoadingTask> Error { get; set; }

        public int Priority { get; protected set; }

        public int Weight
        {
            get { return LoadingQueue.TotalWeight; }
        }

        public float Progress
        {
            get { return LoadingQueue.Progress; }
        }

        public string LoadingText
        {
            get { return LoadingQueue.CurrentBundle; }
        }

        public string ErrorMsg
        {
            get { return _failed != null ? _failed.ErrorMsg : null; }
        }

        public string ErrorCode
        {
            get { return _failed != null ? _failed.ErrorCode : null; }
        }

        public void Start()
        {
            _failed = null;
            LoadingQueue.Complete += OnQueueComplete;
            LoadingQueue.Error += OnQueueError;
            LoadingQueue.Start();
        }

        public void Stop()
        {
            Detach();
            LoadingQueue.StopImmediately();
        }

        private void Detach()
        {
            LoadingQueue.Complete -= OnQueueComplete;
            LoadingQueue.Error -= OnQueueError;
        }

        private void OnQueueComplete(ILoadingTask task)
        {
            Detach();
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void OnQueueError(ILoadingTask task)
        {
            Detach();
            _failed = task;
            if (Error != null)
            {
                Error(this);
            }
        }
    }
}
