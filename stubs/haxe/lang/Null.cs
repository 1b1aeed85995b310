// Stand-in for the Haxe C# runtime (haxe.lang.Null): an optional value type.
namespace haxe.lang {
	public struct Null<T> {
		public readonly T value;
		public readonly bool hasValue;

		public Null(T v, bool hasValue) {
			this.value = v;
			this.hasValue = hasValue;
		}
	}
}
