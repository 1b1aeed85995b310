// Stand-in for the Haxe C# runtime (haxe.Json): JSON text to Haxe values and back.
using System.Globalization;
using System.Text;

namespace haxe {
	public static class Json {
		/// <summary>
		/// Objects become DynamicObject, arrays Array&lt;object&gt;, whole numbers within int range
		/// int and other numbers double.
		/// </summary>
		public static object parse(string text) {
			return global::haxe.format.JsonParser.parse(text);
		}

		/// <summary>
		/// Object fields in their Reflect.fields order; numbers that are not finite become null.
		/// </summary>
		public static string stringify(object value) {
			StringBuilder sb = new StringBuilder();
			write(sb, value);
			return sb.ToString();
		}

		static void write(StringBuilder sb, object v) {
			if (v == null) {
				sb.Append("null");
			}
			else if (v is string) {
				quote(sb, (string) v);
			}
			else if (v is bool) {
				sb.Append((bool) v ? "true" : "false");
			}
			else if (v is double || v is float) {
				double d = global::haxe.lang.Runtime.toDouble(v);
				sb.Append(double.IsNaN(d) || double.IsInfinity(d) ? "null" : d.ToString("R", CultureInfo.InvariantCulture));
			}
			else if (global::haxe.lang.Runtime.isNumber(v)) {
				sb.Append(global::haxe.root.Std.@string(v));
			}
			else if (v is global::haxe.root.Array) {
				global::haxe.root.Array a = (global::haxe.root.Array) v;
				sb.Append('[');
				for (int i = 0; i < a.length; i++) {
					if (i > 0) {
						sb.Append(',');
					}
					write(sb, a[i]);
				}
				sb.Append(']');
			}
			else if (v is global::haxe.lang.Enum) {
				sb.Append(((global::haxe.lang.Enum) v).index);
			}
			else {
				// Haxe's own printer writes a StringMap's entries as an object and a Date as a
				// string, and also takes replacer and space arguments. Here every other value,
				// those included, is written from its reflected fields.
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(v);
				sb.Append('{');
				for (int i = 0; i < fields.length; i++) {
					string name = global::haxe.lang.Runtime.toString(fields[i]);
					if (i > 0) {
						sb.Append(',');
					}
					quote(sb, name);
					sb.Append(':');
					write(sb, global::haxe.root.Reflect.field(v, name));
				}
				sb.Append('}');
			}
		}

		static void quote(StringBuilder sb, string s) {
			sb.Append('"');
			foreach (char c in s) {
				switch (c) {
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < 0x20) {
							sb.Append("\\u").Append(((int) c).ToString("x4"));
						}
						else {
							sb.Append(c);
						}
						break;
				}
			}
			sb.Append('"');
		}
	}
}
