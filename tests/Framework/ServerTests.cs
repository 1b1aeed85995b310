/*
 * Tests the request layer against a local test server. A StatusRequest retries transfer failures
 * as often as requestAttemptsTime allows, but not error answers. A ProcessingQueue sends init,
 * then sends batches when the batch is full, after the batch delay or on request, and stops at a
 * server error. Configure resets the engine and installs a new Config as the request helper.
 */
using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;
using Evtedor.Configuration;
using Xunit;

namespace Tests.Framework {
	[Collection("Framework")]
	public class ServerTests {
		/// <summary>
		/// attempts is a JSON array of retry delays, and its length is the number of retries.
		/// </summary>
		static Config Configure(TestServer server, string attempts) {
			Fresh.Start();
			var config = Config.Create();
			config.AppendConfig("{\"buildType\":\"Develop\",\"baseUrl\":\"" + server.Url + "\",\"statusUrl\":\"/status\","
				+ "\"init\":\"/init\",\"batch\":\"/batch\",\"requestAttemptsTime\":" + attempts + "}");
			// The status query carries this language as lang=en.
			config.Lang = "en";
			HttpRequest.SetHelper(config);
			return config;
		}

		[Fact]
		public void RequestsRetryFailedTransfersButNotServerErrors() {
			// While failures counts down from 2, the handler answers 503: two attempts fail and
			// the third succeeds.
			int failures = 2;
			string answer = "{\"version\":\"1\"}";
			using (var server = new TestServer((path, body) => failures-- > 0 ? TestServer.Answer(503, "busy") : TestServer.Answer(200, answer))) {
				Configure(server, "[0.01,0.01]");
				var ok = new StatusRequest();
				var seen = new List<string>();
				ok.Complete += r => seen.Add("complete");
				ok.Error += r => seen.Add("error");
				ok.Start();
				Assert.True(TestServer.RunUntil(() => seen.Count > 0));
				Assert.Equal(new[] { "complete" }, seen);
				// Three attempts: the first plus the two retries from [0.01,0.01].
				Assert.Equal(3, ok.Attempts);
				Assert.Equal("1", ok.JsonBody["version"]);
				Assert.Equal("/status?platform=develop&lang=en", server.Received[0].Key);

				// Two retries, then the transfer error.
				failures = 10;
				var busy = new StatusRequest();
				busy.Error += r => seen.Add("error");
				busy.Start();
				Assert.True(TestServer.RunUntil(() => seen.Count > 1));
				Assert.Equal(3, busy.Attempts);
				// With 10 failures every attempt fails, and the 503 becomes ServiceUnavailable.
				Assert.Equal(LoaderErrorCode.ServiceUnavailable, busy.ErrorCode);

				// A server error is an answer: no retry.
				failures = 0;
				answer = "{\"error\":{\"code\":\"OldClient\",\"message\":\"update\"}}";
				var old = new StatusRequest();
				old.Error += r => seen.Add("error");
				old.Start();
				Assert.True(TestServer.RunUntil(() => seen.Count > 2));
				// An error object inside a 200 answer ends the request after one attempt.
				Assert.Equal(1, old.Attempts);
				Assert.Equal(ServerError.OldClient, old.Result.Error);
			}
		}

		[Fact]
		public void TheQueueSendsItemsInBatchesBySizeDelayOrRequestAndStopsAtAnError() {
			string batchAnswer = "{\"services\":[{\"id\":\"gift1\"}]}";
			using (var server = new TestServer((path, body) => path.StartsWith("/init")
				? TestServer.Answer(200, "{\"sessionId\":\"s1\",\"time\":1700000000000,\"state\":{}}")
				: TestServer.Answer(200, batchAnswer))) {
				Configure(server, "[]");
				// With a batch size of 2, the second item sends the batch.
				var queue = new ProcessingQueue("u1", "k1") { BatchSize = 2 };
				var done = new List<IProcessingTask>();
				var failed = new List<IProcessingTask>();
				queue.BatchTaskComplete += done.Add;
				queue.ProcessingTaskError += failed.Add;

				var init = queue.SendInit("v1");
				IProcessingTask started = null;
				init.Complete += t => started = t;
				Assert.True(TestServer.RunUntil(() => started != null));
				// The session id from the init answer is set before any batch, and every batch
				// carries it, as checked below.
				queue.SetSessionId((string) init.Response["sessionId"]);
				Assert.Equal(1700000000000L, init.Response["time"]);
				// The first received body is the init, with the client version.
				Assert.Contains("\"clientVersion\":\"v1\"", server.Received[0].Value);

				queue.AddBatchItem(new BatchItem(1, 10, "buy", "[\"a\"]", 11, "d1"));
				Assert.Equal(1, queue.PendingCount);
				queue.AddBatchItem(new BatchItem(2, 20, "sell", "[]", 12, "d2"));
				Assert.True(TestServer.RunUntil(() => done.Count == 1));
				string sent = server.Received[1].Value;
				Assert.Contains("\"sessionId\":\"s1\"", sent);
				// Items keep the order in which they were added.
				Assert.True(sent.IndexOf("\"buy\"") < sent.IndexOf("\"sell\""));

				// A lone item goes after the batch delay.
				queue.BatchDelay = 20;
				queue.AddBatchItem(new BatchItem(3, 30, "late", "[]", 13, "d3"));
				Assert.True(TestServer.RunUntil(() => done.Count == 2));
				Assert.Contains("\"late\"", server.Received[2].Value);

				// With auto-sending off, items stay pending until SendBatch.
				queue.SetAutoSending(false);
				queue.AddBatchItem(new BatchItem(4, 40, "a", "[]", 1, ""));
				queue.AddBatchItem(new BatchItem(5, 50, "b", "[]", 1, ""));
				Assert.Equal(2, queue.PendingCount);
				batchAnswer = "{\"error\":{\"code\":\"WrongHashValue\"}}";
				queue.SendBatch(true);
				Assert.True(TestServer.RunUntil(() => failed.Count == 1));
				Assert.Equal(ServerError.WrongHashValue, failed[0].Result.Error);
				// The failed batch's items are not kept as pending.
				Assert.Equal(0, queue.PendingCount);

				queue.SendBatch(true);
				TestServer.RunUntil(() => false, 200);
				// The second SendBatch had nothing to send: the server received only the init and
				// three batches.
				Assert.Equal(4, server.Received.Count);
			}
		}
	}
}
