// Stand-in for the Haxe C# runtime (haxe.ds.StringMap): a map with string keys.
using System.Collections.Generic;

namespace haxe.ds {
	public class StringMap : global::haxe.lang.HxObject {
		readonly Dictionary<string, object> map = new Dictionary<string, object>();

		public StringMap() {
		}

		public void set(string key, object value) {
			map[key] = value;
		}

		/// <summary>
		/// null for a missing key.
		/// </summary>
		public object get(string key) {
			object value;
			return map.TryGetValue(key, out value) ? value : null;
		}

		public bool exists(string key) {
			return map.ContainsKey(key);
		}
	}
}
