// Stand-in for the Haxe C# runtime (haxe.root.Type): enum reflection.
namespace haxe.root {
	public static class Type {
		public static string enumConstructor(object e) {
			return ((global::haxe.lang.Enum) e).getTag();
		}
	}
}
