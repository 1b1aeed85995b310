using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Boot {
	/// <summary>The start as the example runs it: the main scene from Core.Awake through every boot task.</summary>
	[Collection("Framework")]
	public class BootTests {
		[Fact]
		public void BootReachesTheMenuWithTheServerStandIn() {
			using (new StartedGame()) {
			}
		}

		[Fact]
		public void BootWithoutServerEndsInTheErrorDialog() {
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			StartedGame.Prepare(port);
			try {
				Assert.Equal("Error dialog: Error / The game could not start (error 1:GS). Check your connection; the game will restart.",
					Example.Program.Run(TimeSpan.FromSeconds(60)));
			} finally {
				Host.Reset();
			}
		}
	}
}
