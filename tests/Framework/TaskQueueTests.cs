/*
 * Checks TaskQueue through Step tasks that write "start", "end" and "stop" entries into a shared
 * log, while the queue's own Complete and Error handlers add "complete" and "error <priority>".
 * Each test then compares the whole log against the expected order of events.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Xunit;

namespace Tests.Framework {
	public class TaskQueueTests {
		/// <summary>
		/// Shared by every Step and by the handlers from Queue, so one list holds the full
		/// interleaving.
		/// </summary>
		readonly List<string> log = new List<string>();

		/// <summary>A task that ends inside Start, or later through Finish.</summary>
		class Step : ITask<Step> {
			readonly List<string> log;
			readonly string name;
			/// <summary>
			/// A null result leaves the task running after Start until the test calls Finish.
			/// </summary>
			readonly bool? result;
			public Step(List<string> log, string name, bool? result, int priority = 0) { this.log = log; this.name = name; this.result = result; Priority = priority; }
			public Action<Step> Complete { get; set; }
			public Action<Step> Error { get; set; }
			public int Priority { get; private set; }
			public void Start() { log.Add("start " + name); if (result != null) Finish(result.Value); }
			public void Stop() { log.Add("stop " + name); }
			public void Finish(bool ok) { log.Add("end " + name); if (ok) Complete(this); else Error(this); }
		}

		TaskQueue<Step> Queue(int workers, bool priority, TaskQueueMode mode) {
			var q = new TaskQueue<Step>(workers, priority, mode);
			q.Complete += t => log.Add("complete");
			// Logging the priority lets a test tell which task failed, e.g. "error 7" for bad.
			q.Error += t => log.Add("error " + t.Priority);
			return q;
		}

		[Fact]
		public void OneWorkerRunsTasksInOrderEachAfterTheLastEndsAndCompletesOnce() {
			var q = Queue(1, false, TaskQueueMode.EmulateNWorkers);
			var slow = new Step(log, "b", null);
			q.Add(new Step(log, "a", true));
			q.Add(slow);
			q.Add(new Step(log, "c", true));
			q.Start();
			// Task b has no result, so with one worker c waits and nothing completes yet.
			Assert.Equal(new[] { "start a", "end a", "start b" }, log);
			slow.Finish(true);
			Assert.Equal(new[] { "start a", "end a", "start b", "end b", "start c", "end c", "complete" }, log);
		}

		[Fact]
		public void PrioritiesPickTheHighestFirstAndAStartedQueueRunsWhatIsAddedLater() {
			var q = Queue(1, true, TaskQueueMode.EmulateNWorkers);
			q.Start();
			q.Add(new Step(log, "late", true));
			// Starting an empty queue completes at once; a task added later runs and completes it
			// again.
			Assert.Equal(new[] { "complete", "start late", "end late", "complete" }, log);
			log.Clear();
			var q2 = Queue(1, true, TaskQueueMode.EmulateNWorkers);
			q2.Add(new Step(log, "low", true, 1));
			q2.Add(new Step(log, "high", true, 9));
			q2.Add(new Step(log, "mid", true, 5));
			q2.Start();
			Assert.Equal(new[] { "start high", "end high", "start mid", "end mid", "start low", "end low", "complete" }, log);
		}

		[Fact]
		public void AnErrorStopsTheQueueUnlessTasksRunInParallel() {
			var q = Queue(2, false, TaskQueueMode.StopOnError);
			var other = new Step(log, "other", null);
			q.Add(other);
			q.Add(new Step(log, "bad", null, 7));
			q.Add(new Step(log, "never", true));
			q.Start();
			// With two workers, index 1 is bad; its failure stops other and never starts.
			q.GetRunningTasks()[1].Finish(false);
			Assert.Equal(new[] { "start other", "start bad", "end bad", "stop other", "error 7" }, log);

			log.Clear();
			var p = Queue(1, false, TaskQueueMode.ParallelTasks);
			p.Add(new Step(log, "bad", false, 3));
			p.Add(new Step(log, "next", true));
			p.Start();
			// In ParallelTasks mode the error is logged and the queue goes on to next.
			Assert.Equal(new[] { "start bad", "end bad", "error 3", "start next", "end next", "complete" }, log);
		}
	}
}
