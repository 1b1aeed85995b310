// Stand-in for the Haxe C# runtime (haxe.lang.HaxeException): carries a thrown value that is not
// an exception.
using System;

namespace haxe.lang {
	public class HaxeException : Exception {
		public readonly object obj;

		public HaxeException(object obj) : base(global::haxe.root.Std.@string(obj)) {
			this.obj = obj;
		}

		/// <summary>
		/// An exception is thrown as it is; any other value is wrapped.
		/// </summary>
		public static Exception wrap(object obj) {
			Exception e = obj as Exception;
			return e ?? new HaxeException(obj);
		}

		public override string ToString() {
			return "Haxe Exception: " + Message;
		}
	}
}
