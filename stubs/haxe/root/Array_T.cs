// Stand-in for the Haxe C# runtime (haxe.root.Array<T>): the typed view of Haxe's array, sharing
// the storage of the non-generic Array.
namespace haxe.root {
	public class Array<T> : Array {
		public Array() : base() {
		}

		public Array(T[] native) : base(asObjects(native)) {
		}

		static object[] asObjects(T[] native) {
			object[] objects = native as object[];
			if (objects != null && objects.GetType() == typeof(object[])) {
				return objects;
			}
			objects = new object[native.Length];
			for (int i = 0; i < native.Length; i++) {
				objects[i] = native[i];
			}
			return objects;
		}

		public new T this[int index] {
			get {
				object v = __get(index);
				return v == null ? default(T) : (T) v;
			}
			set { __set(index, value); }
		}

		/// <summary>
		/// Gives the array itself when it already has this element type, else a typed copy.
		/// </summary>
		public static Array<T_c> __hx_cast<T_c>(Array me) {
			if (me == null || me is Array<T_c>) {
				return (Array<T_c>) me;
			}
			Array<T_c> copy = new Array<T_c>();
			for (int i = 0; i < me.length; i++) {
				copy.push(me[i]);
			}
			return copy;
		}
	}
}
