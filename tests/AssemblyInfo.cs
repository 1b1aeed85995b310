// The engine stand-in and the shared logic's runtime keep static state: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
	static class Statics {
		/// <summary>The engine's first reset notes the scripts' statics, before any test's game can change them.</summary>
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void NoteBeforeAnyGame() {
			UnityEngine.Headless.Host.Reset();
		}
	}
}
