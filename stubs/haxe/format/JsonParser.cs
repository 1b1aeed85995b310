// Stand-in for the Haxe C# runtime (haxe.format.JsonParser): a JSON reader that builds Haxe values.
using System.Globalization;
using System.Text;

namespace haxe.format {
	public class JsonParser {
		readonly string str;
		int pos;

		public JsonParser(string str) {
			this.str = str;
			this.pos = 0;
		}

		/// <summary>
		/// Reads a whole text: one value and nothing but whitespace after it.
		/// </summary>
		public static object parse(string str) {
			JsonParser p = new JsonParser(str);
			object result = p.parseRec();
			p.skipSpaces();
			if (p.pos < str.Length) {
				p.invalid();
			}
			return result;
		}

		void skipSpaces() {
			while (pos < str.Length && (str[pos] == ' ' || str[pos] == '\t' || str[pos] == '\r' || str[pos] == '\n')) {
				pos++;
			}
		}

		void invalid() {
			throw global::haxe.lang.HaxeException.wrap("Invalid char " + (pos < str.Length ? str[pos].ToString() : "EOF") + " at position " + pos);
		}

		char next() {
			if (pos >= str.Length) {
				invalid();
			}
			return str[pos++];
		}

		/// <summary>
		/// Reads the value at the current position and leaves the position after it.
		/// </summary>
		public object parseRec() {
			skipSpaces();
			char c = next();
			switch (c) {
				case '{': {
					global::haxe.lang.DynamicObject obj = new global::haxe.lang.DynamicObject();
					skipSpaces();
					if (pos < str.Length && str[pos] == '}') {
						pos++;
						return obj;
					}
					while (true) {
						skipSpaces();
						if (next() != '"') {
							pos--;
							invalid();
						}
						string name = parseString();
						skipSpaces();
						if (next() != ':') {
							pos--;
							invalid();
						}
						global::haxe.root.Reflect.setField(obj, name, parseRec());
						skipSpaces();
						char d = next();
						if (d == '}') {
							return obj;
						}
						if (d != ',') {
							pos--;
							invalid();
						}
					}
				}
				case '[': {
					global::haxe.root.Array arr = new global::haxe.root.Array<object>();
					skipSpaces();
					if (pos < str.Length && str[pos] == ']') {
						pos++;
						return arr;
					}
					while (true) {
						arr.push(parseRec());
						skipSpaces();
						char d = next();
						if (d == ']') {
							return arr;
						}
						if (d != ',') {
							pos--;
							invalid();
						}
					}
				}
				case '"':
					return parseString();
				case 't':
					expect("rue");
					return true;
				case 'f':
					expect("alse");
					return false;
				case 'n':
					expect("ull");
					return null;
				default:
					if (c == '-' || (c >= '0' && c <= '9')) {
						pos--;
						return parseNumber();
					}
					pos--;
					invalid();
					return null;
			}
		}

		void expect(string rest) {
			if (string.CompareOrdinal(str, pos, rest, 0, rest.Length) != 0) {
				invalid();
			}
			pos += rest.Length;
		}

		/// <summary>
		/// Any run of sign, digit, point and exponent characters that double.TryParse accepts is
		/// read, so text such as 01 or 1. passes here, while Haxe's parser rejects it as an invalid
		/// number.
		/// </summary>
		object parseNumber() {
			int start = pos;
			while (pos < str.Length && "+-0123456789.eE".IndexOf(str[pos]) >= 0) {
				pos++;
			}
			double d;
			if (!double.TryParse(str.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) {
				pos = start;
				invalid();
			}
			if (d == System.Math.Floor(d) && d >= int.MinValue && d <= int.MaxValue) {
				return (int) d;
			}
			return d;
		}

		string parseString() {
			StringBuilder sb = new StringBuilder();
			while (true) {
				char c = next();
				if (c == '"') {
					return sb.ToString();
				}
				if (c != '\\') {
					sb.Append(c);
					continue;
				}
				char e = next();
				switch (e) {
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case '/': sb.Append('/'); break;
					case '\\': sb.Append('\\'); break;
					case '"': sb.Append('"'); break;
					case 'u':
						if (pos + 4 > str.Length) {
							invalid();
						}
						sb.Append((char) int.Parse(str.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						pos += 4;
						break;
					default:
						pos--;
						invalid();
						break;
				}
			}
		}
	}
}
