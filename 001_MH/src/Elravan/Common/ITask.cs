/*
 * One step of work that a TaskQueue runs: Start begins it, and the task reports its end through
 * Complete or Error, passing itself. Stop abandons it. Priority orders tasks in a queue that uses
 * priorities.
 */
using System;

namespace Elravan.Common
{
    public interface ITask<T>
    {
        Action<T> Complete { get; set; }
        Action<T> Error { get; set; }

        int Priority { get; }

        void Start();
        void Stop();
    }
}
