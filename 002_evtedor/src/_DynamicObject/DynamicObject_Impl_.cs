namespace _DynamicObject {
	/// <summary>
	/// Helpers of the DynamicObject abstract over anonymous objects.
	/// </summary>
	public sealed class DynamicObject_Impl_ {
		/// <summary>
		/// The object's field names sorted ordinally, taken once, so the order is the same on every
		/// run whatever order the fields were added in, and a loop may change the object.
		/// </summary>
		public static   global::haxe.root.Array orderedKeys(object this1) {
			global::haxe.root.Array keys = global::haxe.root.Reflect.fields(this1);
			object[] sorted = new object[keys.length];
			for (int i = 0; i < keys.length; i++) {
				sorted[i] = global::haxe.lang.Runtime.toString(keys.__get(i));
			}
			global::System.Array.Sort(sorted, ((global::System.Collections.IComparer) (global::System.StringComparer.Ordinal) ));
			return new global::haxe.root.Array<object>(sorted);
		}
		
		
		/// <summary>
		/// An object with the one field key set to value, e.g. make("hard", 5) gives {hard: 5}.
		/// </summary>
		public static   object make(string key, object @value) {
			object this1 = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
			global::haxe.root.Reflect.setField(this1, key, @value);
			return this1;
		}
	}
}
