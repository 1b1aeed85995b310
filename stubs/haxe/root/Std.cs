// Stand-in for the Haxe C# runtime (haxe.root.Std): string conversion and integer parsing.
using System.Globalization;

namespace haxe.root {
	public static class Std {
		/// <summary>
		/// Haxe's text of a value: "null", "true"/"false", numbers in invariant form (a whole
		/// double without a fraction), arrays as [a,b].
		/// </summary>
		public static string @string(object s) {
			if (s == null) {
				return "null";
			}
			if (s is string) {
				return (string) s;
			}
			if (s is bool) {
				return (bool) s ? "true" : "false";
			}
			if (s is double) {
				double d = (double) s;
				if (double.IsNaN(d)) {
					return "NaN";
				}
				if (double.IsPositiveInfinity(d)) {
					return "Infinity";
				}
				if (double.IsNegativeInfinity(d)) {
					return "-Infinity";
				}
				return d.ToString(CultureInfo.InvariantCulture);
			}
			if (s is float) {
				return @string((double) (float) s);
			}
			System.IFormattable f = s as System.IFormattable;
			if (f != null) {
				return f.ToString(null, CultureInfo.InvariantCulture);
			}
			return s.ToString();
		}

		/// <summary>
		/// Reads an optional sign and the leading decimal digits (or 0x and hex digits) after any
		/// leading whitespace; null when there are none. The result is a boxed int or null.
		/// </summary>
		public static object parseInt(string x) {
			if (x == null) {
				return null;
			}
			int i = 0;
			while (i < x.Length && char.IsWhiteSpace(x[i])) {
				i++;
			}
			bool negative = false;
			if (i < x.Length && (x[i] == '-' || x[i] == '+')) {
				negative = x[i] == '-';
				i++;
			}
			long value = 0;
			int digits = 0;
			if (i + 1 < x.Length && x[i] == '0' && (x[i + 1] == 'x' || x[i + 1] == 'X')) {
				i += 2;
				while (i < x.Length && System.Uri.IsHexDigit(x[i])) {
					value = unchecked(value * 16 + System.Convert.ToInt32(x[i].ToString(), 16));
					i++;
					digits++;
				}
			}
			else {
				while (i < x.Length && x[i] >= '0' && x[i] <= '9') {
					value = unchecked(value * 10 + (x[i] - '0'));
					i++;
					digits++;
				}
			}
			if (digits == 0) {
				return null;
			}
			return unchecked((int) (negative ? -value : value));
		}
	}
}
