// Stand-in for the Haxe C# runtime (haxe.root.Reflect): field access by name on any value.
using System.Reflection;

namespace haxe.root {
	public static class Reflect {
		public static object field(object o, string @field) {
			global::haxe.lang.IHxObject hx = o as global::haxe.lang.IHxObject;
			if (hx != null) {
				return hx.__hx_getField(@field, global::haxe.lang.FieldLookup.hash(@field), false, false, true);
			}
			return global::haxe.lang.Runtime.slowGetField(o, @field, false);
		}

		public static bool hasField(object o, string @field) {
			global::haxe.lang.IHxObject hx = o as global::haxe.lang.IHxObject;
			if (hx != null) {
				return hx.__hx_getField(@field, global::haxe.lang.FieldLookup.hash(@field), false, true, false) != global::haxe.lang.Runtime.undefined;
			}
			if (o == null) {
				return false;
			}
			System.Type t = o.GetType();
			return t.GetField(@field) != null || t.GetProperty(@field) != null;
		}

		public static void setField(object o, string @field, object value) {
			global::haxe.lang.IHxObject hx = o as global::haxe.lang.IHxObject;
			if (hx != null) {
				hx.__hx_setField(@field, global::haxe.lang.FieldLookup.hash(@field), value, false);
			}
			else {
				global::haxe.lang.Runtime.slowSetField(o, @field, value);
			}
		}

		public static bool deleteField(object o, string @field) {
			global::haxe.lang.IHxObject hx = o as global::haxe.lang.IHxObject;
			return hx != null && hx.__hx_deleteField(@field, global::haxe.lang.FieldLookup.hash(@field));
		}

		/// <summary>
		/// The names of an object's fields: an anonymous object's in insertion order, a class
		/// instance's as its generated code lists them, a plain .NET object's public fields.
		/// </summary>
		public static Array<object> fields(object o) {
			Array<object> arr = new Array<object>();
			global::haxe.lang.HxObject hx = o as global::haxe.lang.HxObject;
			if (hx != null) {
				hx.__hx_getFields(arr);
			}
			else if (o is global::haxe.lang.IHxObject) {
				((global::haxe.lang.IHxObject) o).__hx_getFields(arr);
			}
			else if (o != null) {
				foreach (FieldInfo fi in o.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					arr.push(fi.Name);
				}
			}
			return arr;
		}
	}
}
