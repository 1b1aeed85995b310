// Stand-in for the Haxe C# runtime (haxe.lang.DynamicObject): an anonymous object whose fields
// are keyed by name hash, in the order they were added.
using System.Collections.Generic;
using System.Text;

namespace haxe.lang {
	public class DynamicObject : HxObject {
		readonly List<int> order = new List<int>();
		readonly Dictionary<int, object> values = new Dictionary<int, object>();

		public DynamicObject() {
		}

		public DynamicObject(int[] hashes, object[] values, int[] floatHashes, double[] floats) {
			for (int i = 0; i < hashes.Length; i++) {
				put(hashes[i], values[i]);
			}
			for (int i = 0; i < floatHashes.Length; i++) {
				put(floatHashes[i], floats[i]);
			}
		}

		void put(int hash, object value) {
			if (!values.ContainsKey(hash)) {
				order.Add(hash);
			}
			values[hash] = value;
		}

		public override bool __hx_deleteField(string @field, int hash) {
			if (!values.Remove(hash)) {
				return false;
			}
			order.Remove(hash);
			return true;
		}

		public override object __hx_lookupField(string @field, int hash, bool throwErrors, bool isCheck) {
			object value;
			if (values.TryGetValue(hash, out value)) {
				return value;
			}
			return isCheck ? Runtime.undefined : null;
		}

		public override double __hx_lookupField_f(string @field, int hash, bool throwErrors) {
			object value;
			if (values.TryGetValue(hash, out value)) {
				return Runtime.toDouble(value);
			}
			return 0.0;
		}

		public override object __hx_lookupSetField(string @field, int hash, object value) {
			FieldLookup.register(@field, hash);
			put(hash, value);
			return value;
		}

		public override double __hx_lookupSetField_f(string @field, int hash, double value) {
			FieldLookup.register(@field, hash);
			put(hash, value);
			return value;
		}

		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			return __hx_lookupSetField_f(@field, hash, value);
		}

		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			return __hx_lookupField_f(@field, hash, throwErrors);
		}

		/// <summary>
		/// Names come out in the order fields were first added. Haxe's own DynamicObject keeps its
		/// fields sorted by hash, so there the order follows the hashes.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			foreach (int hash in order) {
				baseArr.push(FieldLookup.lookupHash(hash));
			}
		}

		public override string ToString() {
			StringBuilder sb = new StringBuilder("{ ");
			bool first = true;
			foreach (int hash in order) {
				if (!first) {
					sb.Append(", ");
				}
				first = false;
				sb.Append(FieldLookup.lookupHash(hash)).Append(" : ").Append(global::haxe.root.Std.@string(values[hash]));
			}
			return sb.Append(first ? "}" : " }").ToString();
		}
	}
}
