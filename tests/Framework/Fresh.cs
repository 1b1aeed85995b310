using Elravan.Locale;
using Elravan.Server;
using MH;
using UnityEngine.Headless;

namespace Tests {
	/// <summary>
	/// What each test on the engine's frames starts from, whatever ran before it: a fresh engine (no
	/// objects, ticks or coroutines of an earlier game, time zero, the default frame step), no request
	/// helper or response handler, no strings and an empty container.
	/// </summary>
	public static class Fresh {
		public static void Start(string assetsRoot = null) {
			Host.Reset();
			Host.FrameStep = 1f / 30f;
			Host.AssetsRoot = assetsRoot;
			HttpRequest.SetHelper(null);
			HttpRequest.SetHandler(null);
			Locale.Uninit();
			ContainerHolder.Container.ClearAll();
		}
	}
}
