// Stand-in for the Haxe C# runtime (haxe.root.Math): Haxe's Math constants.
namespace haxe.root {
	public static class Math {
		public static readonly double NaN = double.NaN;
	}
}
