/*
 * Runs the first three boot tasks in a LoadingQueue against a local test server. It checks the
 * config built from the resource config.json and then the player's local config.json, the chosen
 * language and its strings, and the status answer merged into the config. A temporary assets root
 * holds its own Resources files, and the finally block removes them, the local config and the
 * strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Server;
using Evtedor.Configuration;
using Evtedor.Initialization;
using Evtedor.Initialization.Tasks;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Tests.Framework {
	[Collection("Framework")]
	public class BootTasksTests {
		/// <summary>
		/// The file goes under root/Resources, and missing folders are created first.
		/// </summary>
		static void Write(string root, string path, string text) {
			string file = Path.Combine(root, "Resources", path);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, text);
		}

		[Fact]
		public void TheFirstBootTasksLayerTheConfigPickTheLanguageAndMergeTheServerStatus() {
			string root = Path.Combine(Path.GetTempPath(), "fw-boot-" + Guid.NewGuid().ToString("N"));
			Fresh.Start(root);
			// The status answer gives version 9, overrides linkUsersIdCount with 50, sets defsPath
			// and replaces the string "hello".
			using (var server = new TestServer((path, body) => TestServer.Answer(200, "{\"version\":\"9\",\"params\":{\"linkUsersIdCount\":50},"
				+ "\"routes\":{\"defsPath\":\"defs/main.77.json\"},\"strings\":{\"hello\":\"Hello\"}}"))) {
				// The resource layer's statusUrl /old is overridden by the local layer's /status,
				// as the request path checked below shows.
				Write(root, "Config/config.json", "{\"buildType\":\"Develop\",\"baseUrl\":\"" + server.Url + "\",\"statusUrl\":\"/old\","
					+ "\"requestAttemptsTime\":[0.01],\"cdnUrl\":\"http://cdn/\",\"linkUsersIdCount\":10}");
				Write(root, "Locales/languages.json", "[{\"name\":\"English\",\"native\":\"English\",\"shortcut\":\"en\"},"
					+ "{\"name\":\"Russian\",\"native\":\"Russkij\",\"shortcut\":\"ru\"}]");
				Write(root, "Locales/en.json", "{\"ok_button\":\"OK\",\"hello\":\"Hi\"}");
				// The third layer, the player's own config.json.
				string local = Path.Combine(Application.persistentDataPath, "config.json");
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(local, "{\"statusUrl\":\"/status\"}");
				try {
					var queue = new LoadingQueue(1, false, TaskQueueMode.EmulateNWorkers);
					// The tasks are added in order, and the status request uses what the earlier
					// ones set: the config's URL and the chosen language.
					queue.Add(new InitConfigTask());
					queue.Add(new InitLocalesTask());
					queue.Add(new GetStatusTask());
					var ended = new List<string>();
					queue.Complete += t => ended.Add("complete");
					queue.Error += t => ended.Add("error " + t.ErrorCode);
					queue.Start();
					Assert.True(TestServer.RunUntil(() => ended.Count > 0));

					Assert.Equal(new[] { "complete" }, ended);
					Assert.Equal(1f, queue.Progress);
					Assert.Equal("en", PlayerPrefs.GetString("locale"));
					Assert.Equal("OK", Locale.TryGet("ok_button"));
					// The status string "Hello" replaces en.json's "Hi".
					Assert.Equal("Hello", Locale.TryGet("hello"));
					Assert.Equal("9", Config.Instance.ServerVersion);
					Assert.Equal(50, Config.Instance.LinkUsersIdCount);
					// The defs version 77 is read from the defsPath name, and the Config URL is
					// cdnUrl followed by defsPath.
					Assert.Equal("77", Config.Instance.DefsVersion);
					Assert.Equal("http://cdn/defs/main.77.json", Config.Instance.GetUrl(UrlType.Config));
					// The request uses the local layer's path, the platform develop from buildType
					// Develop and the language en.
					Assert.Equal("/status?platform=develop&lang=en", server.Received[0].Key);
				}
				finally {
					Host.AssetsRoot = null;
					File.Delete(local);
					Locale.Uninit();
					Directory.Delete(root, true);
				}
			}
		}
	}
}
