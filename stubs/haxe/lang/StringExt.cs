// Stand-in for the Haxe C# runtime (haxe.lang.StringExt): Haxe's String methods.
namespace haxe.lang {
	public static class StringExt {
		/// <summary>
		/// An empty delimiter splits into single characters.
		/// </summary>
		public static global::haxe.root.Array split(string me, string delimiter) {
			global::haxe.root.Array result = new global::haxe.root.Array<object>();
			if (delimiter.Length == 0) {
				foreach (char c in me) {
					result.push(c.ToString());
				}
				return result;
			}
			foreach (string part in me.Split(delimiter)) {
				result.push(part);
			}
			return result;
		}
	}
}
