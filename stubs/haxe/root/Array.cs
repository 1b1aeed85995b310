// Stand-in for the Haxe C# runtime (haxe.root.Array): Haxe's array. The generated code uses both
// this non-generic type and Array<T>, which derives from it and shares its storage.
using System.Text;

namespace haxe.root {
	public class Array : global::haxe.lang.HxObject {
		/// <summary>
		/// The backing store; only the first length slots are in use.
		/// </summary>
		public object[] __a;
		public int length;

		public Array() {
			__a = new object[0];
		}

		/// <summary>
		/// Wraps the given array without copying it.
		/// </summary>
		public Array(object[] native) {
			__a = native;
			length = native.Length;
		}

		/// <summary>
		/// Reading past the end gives null; writing past the end grows the array with nulls.
		/// </summary>
		public object this[int index] {
			get { return __get(index); }
			set { __set(index, value); }
		}

		public object __get(int index) {
			return (index < 0 || index >= length) ? null : __a[index];
		}

		public object __set(int index, object value) {
			if (index >= length) {
				ensure(index + 1);
				length = index + 1;
			}
			__a[index] = value;
			return value;
		}

		void ensure(int size) {
			if (__a.Length < size) {
				object[] bigger = new object[System.Math.Max(size, __a.Length * 2 + 4)];
				System.Array.Copy(__a, bigger, length);
				__a = bigger;
			}
		}

		public int push(object x) {
			ensure(length + 1);
			__a[length++] = x;
			return length;
		}

		public object pop() {
			if (length == 0) {
				return null;
			}
			object x = __a[--length];
			__a[length] = null;
			return x;
		}

		/// <summary>
		/// Negative positions count from the end.
		/// </summary>
		public Array slice(int pos, int end) {
			if (pos < 0) {
				pos = System.Math.Max(0, length + pos);
			}
			if (end < 0) {
				end += length;
			}
			if (end > length) {
				end = length;
			}
			int n = end - pos;
			object[] part = new object[n > 0 ? n : 0];
			if (n > 0) {
				System.Array.Copy(__a, pos, part, 0, n);
			}
			return new Array<object>(part);
		}

		/// <summary>
		/// Removes len elements from pos on and returns them.
		/// </summary>
		public Array splice(int pos, int len) {
			if (len < 0 || pos > length) {
				return new Array<object>();
			}
			if (pos < 0) {
				pos = System.Math.Max(0, length + pos);
			}
			if (pos + len > length) {
				len = length - pos;
			}
			object[] removed = new object[len];
			System.Array.Copy(__a, pos, removed, 0, len);
			System.Array.Copy(__a, pos + len, __a, pos, length - pos - len);
			for (int i = length - len; i < length; i++) {
				__a[i] = null;
			}
			length -= len;
			return new Array<object>(removed);
		}

		public string join(string sep) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < length; i++) {
				if (i > 0) {
					sb.Append(sep);
				}
				sb.Append(Std.@string(__a[i]));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Removes the first element equal to x (numbers and strings by value).
		/// </summary>
		public bool remove(object x) {
			int i = indexOf(x, null);
			if (i < 0) {
				return false;
			}
			splice(i, 1);
			return true;
		}

		public int indexOf(object x, object fromIndex) {
			int from = fromIndex == null ? 0 : global::haxe.lang.Runtime.toInt(fromIndex);
			if (from < 0) {
				from = System.Math.Max(0, length + from);
			}
			for (int i = from; i < length; i++) {
				if (global::haxe.lang.Runtime.eq(__a[i], x)) {
					return i;
				}
			}
			return -1;
		}

		public int indexOf(object x, global::haxe.lang.Null<int> fromIndex) {
			return indexOf(x, fromIndex.hasValue ? (object) fromIndex.value : null);
		}

		public global::haxe.lang.Iterator iterator() {
			return new ArrayIterator(this);
		}

		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			if (@field == "length") {
				return length;
			}
			return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
		}

		public override object __hx_invokeField(string @field, int hash, Array dynargs) {
			switch (@field) {
				case "iterator":
					return iterator();
				case "push":
					return push(dynargs[0]);
				case "pop":
					return pop();
				case "join":
					return join(global::haxe.lang.Runtime.toString(dynargs[0]));
				case "indexOf":
					return indexOf(dynargs[0], dynargs[1]);
				case "remove":
					return remove(dynargs[0]);
				default:
					return base.__hx_invokeField(@field, hash, dynargs);
			}
		}

		public override string ToString() {
			return "[" + join(",") + "]";
		}
	}
}
