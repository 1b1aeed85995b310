/*
 * A task queue of loading tasks that tells how far it is: Progress is the weighted share of the
 * tasks added so far that is done, a finished task counting whole, a running one by its own
 * Progress (nothing while that is unknown), a waiting one not at all. CurrentBundle is the loading
 * text of the running task.
 */
using System.Collections.Generic;
using Elravan.Common;

namespace Evtedor.Initialization
{
    public class LoadingQueue : TaskQueue<ILoadingTask>, ILoadingQueue
    {
        private readonly List<ILoadingTask> _all = new List<ILoadingTask>();

        public LoadingQueue(int workers, bool usePriority, TaskQueueMode mode) : base(workers, usePriority, mode)
        {
        }

        public override void Add(ILoadingTask task)
        {
            _all.Add(task);
            base.Add(task);
        }

        public override void Clear()
        {
            base.Clear();
            _all.RemoveAll(task => !GetRunningTasks().Contains(task));
        }

        public int TotalWeight
        {
            get
            {
                int total = 0;
                foreach (var task in _all)
                {
                    total += task.Weight;
                }
                return total;
            }
        }

        public float Progress
        {
            get
            {
                var running = GetRunningTasks();
                var pending = GetPendingTasks();
                float total = 0;
                float done = 0;
                foreach (var task in _all)
                {
                    float weight = task.Weight;
                    total += weight;
                    if (running.Contains(task))
                    {
                        done += weight * Clamp(task.Progress);
                    }
                    else if (!pending.Contains(task))
                    {
                        done += weight;
                    }
                }
                return total > 0 ? done / total : (pending.Count == 0 && running.Count == 0 ? 1 : 0);
            }
        }

        public string CurrentBundle
        {
            get
            {
                foreach (var task in GetRunningTasks())
                {
                    if (!string.IsNullOrEmpty(task.LoadingText))
                    {
                        return task.LoadingText;
                    }
                }
                return null;
            }
        }

        private static float Clamp(float progress)
        {
            return progress < 0 ? 0 : progress > 1 ? 1 : progress;
        }
    }
}
