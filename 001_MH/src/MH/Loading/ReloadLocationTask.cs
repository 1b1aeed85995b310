/*
 * Builds the current mission's location again from scratch (a restart): the scene is loaded anew,
 * then the same steps as a first load run in order.
 */
using Elravan.Common;
using Evtedor.Initialization;
using Evtedor.SharedLogic;

namespace MH
{
    public class ReloadLocationTask : LoadingTask
    {
        private LoadingQueue _queue;

        public override int Weight
        {
            get { return 20; }
        }

        public override void Start()
        {
            var logic = ContainerHolder.Container.Resolve<ISharedLogic>();
            // The scene loads first and the steps after it run in the order they are added;
            // MonstersPreloadTask, for one, looks for spawn points among the scene's objects, so
            // it must come after LoadSceneTask.
            _queue = new LoadingQueue(1, false, TaskQueueMode.EmulateNWorkers);
            _queue.Add(new LoadSceneTask(logic.GetCurrentMissionPreset().unitySceneName));
            _queue.Add(new LoadLocationBundlesTask(logic));
            _queue.Add(new InitSpawnerTask());
            _queue.Add(new CheckSpawnpointsTask());
            _queue.Add(new MonstersPreloadTask());
            // Both handlers are attached before the queue starts, and each handler detaches both,
            // so this task ends exactly once.
            _queue.Complete += OnComplete;
            _queue.Error += OnError;
            _queue.Start();
        }

        /// <summary>
        /// Detaches the handlers before stopping the queue, so a stop raises neither Finish nor
        /// Fail; _queue is null when Start never ran.
        /// </summary>
        public override void Stop()
        {
            if (_queue != null)
            {
                _queue.Complete -= OnComplete;
                _queue.Error -= OnError;
                _queue.StopImmediately();
            }
        }

        private void OnComplete(ILoadingTask task)
        {
            _queue.Complete -= OnComplete;
            _queue.Error -= OnError;
            Finish();
        }

        private void OnError(ILoadingTask task)
        {
            _queue.Complete -= OnComplete;
            _queue.Error -= OnError;
            // The failed inner task's message and code are passed on as this task's own.
            Fail(task.ErrorMsg, task.ErrorCode);
        }
    }
}
