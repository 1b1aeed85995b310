/*
 * Exercises ResourceStorage over a CDN bundle provider built from an inline manifest and a test
 * server that answers 404 for bad.bundle and "data" for everything else. It covers the boot bundle
 * task, reading a kept copy back, the report of a failed bundle, and a ResourceQueue that skips a
 * failed resource.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Elravan.Network;
using Elravan.Resources;
using Evtedor.Initialization.Tasks;
using UnityEngine;
using Xunit;

namespace Tests.Framework {
	[Collection("Framework")]
	public class ResourceStorageTests {
		[Fact]
		public void BootBundlesLoadFromTheCdnOnceAndAFailedBundleIsReported() {
			Fresh.Start();
			// A new folder name for each run keeps kept copies from earlier runs out of the
			// request counts below.
			string dir = "b" + Guid.NewGuid().ToString("N");
			using (var server = new TestServer((path, body) => path.EndsWith("bad.bundle") ? TestServer.Answer(404, "") : TestServer.Answer(200, "data"))) {
				string manifest = "{\"bundles\":{\"one\":{\"file\":\"" + dir + "/one.bundle\",\"size\":4,\"preload\":true,\"assets\":[\"Hero\"]},"
					+ "\"two\":{\"file\":\"" + dir + "/two.bundle\",\"size\":4,\"preload\":true},"
					+ "\"bad\":{\"file\":\"" + dir + "/bad.bundle\",\"size\":1,\"assets\":[\"Broken\"]}}}";
				var storage = new ResourceStorage(new Elravan.Evtedor.Resources.CDN.BundleProvider(server.Url + "/", new StringBuilder(manifest),
					new List<int> { 2 }, new List<float> { 0.01f }));
				storage.InitStorage();
				try {
					// The boot's bundle step: its callbacks come on later frames, so it completes.
					var task = new LoadBundlesTask();
					bool done = false;
					task.Complete += t => done = true;
					task.Start();
					Assert.True(TestServer.RunUntil(() => done));
					Assert.Equal(1f, task.Progress);
					// "Hero" is found in bundle one's assets list.
					Assert.Equal("one", storage.GetBundleByResourceName("Hero"));
					Assert.True(storage.IsLocal("SharedShaders"));

					// A kept copy is read back without a download.
					storage.UnLoadBundle("one");
					bool reloaded = false;
					storage.LoadBundle("one", n => reloaded = true, null);
					Assert.True(TestServer.RunUntil(() => reloaded));
					// Only one request for one.bundle was made across both loads.
					Assert.Single(server.Received, r => r.Key.EndsWith("one.bundle"));

					Bundle failed = null;
					bool answered = false;
					GameObject asset = null;
					storage.BundleLoadError += b => failed = b;
					// Once the bad bundle fails, the callback still comes, with null, and
					// BundleLoadError names the bundle.
					storage.TryGet<GameObject>("Broken", a => { answered = true; asset = a; });
					Assert.True(TestServer.RunUntil(() => answered));
					Assert.Null(asset);
					Assert.Equal("bad", failed.Name);
					Assert.Equal(LoaderErrorCode.InternalError, failed.ErrorCode);
					// The failing bundle is requested twice before it is reported.
					Assert.Equal(2, server.Received.Count(r => r.Key.EndsWith("bad.bundle")));

					// A resource queue goes on past the failed resource and hands over the rest.
					IEnumerable<GameObject> loaded = null;
					new MH.ResourceQueue<GameObject>(new List<string> { "Broken", "Hero" }, assets => loaded = assets);
					Assert.True(TestServer.RunUntil(() => loaded != null, 5000));
					// Only Hero is handed over; the failed Broken is left out.
					Assert.Equal(new[] { "Hero" }, loaded.Select(a => a.name));
				}
				finally {
					storage.UninitStorage();
				}
			}
		}
	}
}
