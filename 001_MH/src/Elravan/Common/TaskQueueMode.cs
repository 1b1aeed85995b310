/*
 * How a TaskQueue treats its workers and a failed task.
 */
namespace Elravan.Common
{
    public enum TaskQueueMode
    {
        /// <summary>
        /// At most N tasks run at once, each next one starting when a worker frees up. The first
        /// error stops the queue: no further task starts, and the queue does not complete.
        /// </summary>
        EmulateNWorkers,

        /// <summary>
        /// As EmulateNWorkers, but the tasks still running are stopped as well on the first error.
        /// </summary>
        StopOnError,

        /// <summary>
        /// At most N tasks run at once; a failed task is reported and the queue goes on with the
        /// rest.
        /// </summary>
        ParallelTasks
    }
}
