using System.Collections.Concurrent;
using System.Linq;
using Elravan.Common;
using Evtedor;
using UnityEngine;
using Xunit;
using Logger = Elravan.Log.Logger;

namespace Tests.Boot {
	/// <summary>One start is one log session, so the next start's crash report carries the crashed session's log.</summary>
	[Collection("Framework")]
	public class LogSessionTests {
		[Fact]
		public void TheNextStartReportsACrashWithTheCrashedSessionsOwnLog() {
			using (var game = new StartedGame()) {
				var requests = new ConcurrentQueue<string>();
				game.Server.Requested += requests.Enqueue;
				Debug.Log("The crashed session's last line");
				// What the crash handler saves as the session crashes.
				UncaughtExceptionManager.CurrentSessionInfo.ErrorId = "Boom";
				UncaughtExceptionManager.SaveSessionInfo();
				GameStateManager.ReloadApp("test");
				Assert.True(game.RunUntil(() => requests.Any(r => r.StartsWith("POST crash?") && r.Contains("error_id=Boom")), 30));
				Assert.Contains("The crashed session's last line", Logger.Instance.GetPrevSessionLog());
			}
		}
	}
}
