// Stand-in for the Haxe C# runtime: the iterator of haxe.root.Array, callable by name too.
namespace haxe.root {
	public class ArrayIterator : global::haxe.lang.HxObject, global::haxe.lang.Iterator {
		readonly Array array;
		int i;

		public ArrayIterator(Array array) {
			this.array = array;
		}

		public bool hasNext() {
			return i < array.length;
		}

		public object next() {
			return array[i++];
		}

		public override object __hx_invokeField(string @field, int hash, Array dynargs) {
			switch (@field) {
				case "hasNext":
					return hasNext();
				case "next":
					return next();
				default:
					return base.__hx_invokeField(@field, hash, dynargs);
			}
		}
	}
}
