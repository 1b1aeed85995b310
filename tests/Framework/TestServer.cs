using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.Framework {
	/// <summary>A local HTTP server for the framework's requests: answers each request with what the handler returns, and keeps what it received.</summary>
	public class TestServer : IDisposable {
		readonly HttpListener listener = new HttpListener();
		readonly Func<string, string, KeyValuePair<int, string>> handler;
		public readonly List<KeyValuePair<string, string>> Received = new List<KeyValuePair<string, string>>();
		public readonly string Url;

		/// <summary>handler gets the path with query and the body, and returns the status and body.</summary>
		public TestServer(Func<string, string, KeyValuePair<int, string>> handler) {
			this.handler = handler;
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve() {
			while (listener.IsListening) {
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (Exception) { return; }
				string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
				string path = ctx.Request.Url.PathAndQuery;
				KeyValuePair<int, string> answer;
				lock (Received) {
					Received.Add(new KeyValuePair<string, string>(path, body));
					answer = handler(path, body);
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer.Value ?? "");
				ctx.Response.StatusCode = answer.Key;
				ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
				ctx.Response.Close();
			}
		}

		public static KeyValuePair<int, string> Answer(int status, string body) {
			return new KeyValuePair<int, string>(status, body);
		}

		/// <summary>Runs engine frames until done() holds; false when it doesn't within the time.</summary>
		public static bool RunUntil(Func<bool> done, int timeoutMs = 60000) {
			var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
			while (!done()) {
				if (DateTime.UtcNow > until) return false;
				UnityEngine.Headless.Host.RunFrame();
				Thread.Sleep(2);
			}
			return true;
		}

		public void Dispose() {
			listener.Close();
		}
	}
}
