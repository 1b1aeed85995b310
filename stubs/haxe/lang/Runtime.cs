// Stand-in for the Haxe C# runtime (haxe.lang.Runtime): dynamic field access and calls by name and
// hash, conversions, comparison and equality of dynamic values.
using System;
using System.Globalization;
using System.Reflection;

namespace haxe.lang {
	public static class Runtime {
		/// <summary>
		/// Marks an argument that came in the double slot, and a field that a check did not find.
		/// </summary>
		public static readonly object undefined = new object();

		public static object getField(object obj, string field, int fieldHash, bool throwErrors) {
			IHxObject hx = obj as IHxObject;
			if (hx != null) {
				return hx.__hx_getField(field, fieldHash, throwErrors, false, false);
			}
			return slowGetField(obj, field, throwErrors);
		}

		public static double getField_f(object obj, string field, int fieldHash, bool throwErrors) {
			IHxObject hx = obj as IHxObject;
			if (hx != null) {
				return hx.__hx_getField_f(field, fieldHash, throwErrors, false);
			}
			return toDouble(slowGetField(obj, field, throwErrors));
		}

		public static object setField(object obj, string field, int fieldHash, object value) {
			IHxObject hx = obj as IHxObject;
			if (hx != null) {
				return hx.__hx_setField(field, fieldHash, value, false);
			}
			return slowSetField(obj, field, value);
		}

		public static double setField_f(object obj, string field, int fieldHash, double value) {
			IHxObject hx = obj as IHxObject;
			if (hx != null) {
				return hx.__hx_setField_f(field, fieldHash, value, false);
			}
			slowSetField(obj, field, value);
			return value;
		}

		public static object callField(object obj, string field, int fieldHash, global::haxe.root.Array args) {
			if (args == null) {
				args = new global::haxe.root.Array<object>();
			}
			IHxObject hx = obj as IHxObject;
			if (hx != null) {
				return hx.__hx_invokeField(field, fieldHash, args);
			}
			return slowCallField(obj, field, args);
		}

		const BindingFlags members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

		/// <summary>
		/// Reads a field or property of a plain .NET object by reflection; a string has length.
		/// </summary>
		public static object slowGetField(object obj, string field, bool throwErrors) {
			if (obj == null) {
				if (throwErrors) {
					throw new NullReferenceException("Cannot access field '" + field + "' of null.");
				}
				return null;
			}
			string s = obj as string;
			// In this stub, `length` is the only member read from a string; the Haxe runtime also
			// reaches a string's other members by name, such as charAt.
			if (s != null && field == "length") {
				return s.Length;
			}
			Type t = obj as Type ?? obj.GetType();
			object target = obj is Type ? null : obj;
			FieldInfo fi = t.GetField(field, members);
			if (fi != null) {
				return fi.GetValue(target);
			}
			PropertyInfo pi = t.GetProperty(field, members);
			if (pi != null && pi.GetIndexParameters().Length == 0) {
				return pi.GetValue(target);
			}
			if (throwErrors) {
				throw HaxeException.wrap("Field '" + field + "' not found on " + t.Name);
			}
			return null;
		}

		public static object slowSetField(object obj, string field, object value) {
			if (obj == null) {
				throw new NullReferenceException("Cannot access field '" + field + "' of null.");
			}
			Type t = obj as Type ?? obj.GetType();
			object target = obj is Type ? null : obj;
			FieldInfo fi = t.GetField(field, members);
			if (fi != null) {
				fi.SetValue(target, convert(value, fi.FieldType));
				return value;
			}
			PropertyInfo pi = t.GetProperty(field, members);
			if (pi != null && pi.CanWrite) {
				pi.SetValue(target, convert(value, pi.PropertyType));
				return value;
			}
			throw HaxeException.wrap("Field '" + field + "' not found for writing on " + t.Name);
		}

		/// <summary>
		/// Calls a public method by name and argument count through reflection, or a field that
		/// holds a function.
		/// </summary>
		public static object slowCallField(object obj, string field, global::haxe.root.Array args) {
			if (obj == null) {
				throw new NullReferenceException("Cannot call field '" + field + "' of null.");
			}
			int n = args == null ? 0 : args.length;
			Type t = obj as Type ?? obj.GetType();
			object target = obj is Type ? null : obj;
			// This stub calls the first public method whose name and argument count match. The
			// Haxe runtime instead picks among such overloads by the types of the arguments.
			foreach (MethodInfo m in t.GetMethods(members)) {
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != field || ps.Length != n || m.IsGenericMethodDefinition) {
					continue;
				}
				object[] callArgs = new object[n];
				for (int i = 0; i < n; i++) {
					callArgs[i] = convert(args[i], ps[i].ParameterType);
				}
				try {
					return m.Invoke(m.IsStatic ? null : target, callArgs);
				} catch (TargetInvocationException e) {
					System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
			}
			Function fn = slowGetField(obj, field, false) as Function;
			if (fn != null) {
				return fn.__hx_invokeDynamic(args);
			}
			throw HaxeException.wrap("Method '" + field + "' not found on " + t.Name);
		}

		static object convert(object value, Type to) {
			if (to == typeof(int)) {
				return toInt(value);
			}
			if (to == typeof(double)) {
				return toDouble(value);
			}
			if (to == typeof(bool)) {
				return toBool(value);
			}
			if (to == typeof(string) && value != null && !(value is string)) {
				return toString(value);
			}
			return value;
		}

		public static string toString(object obj) {
			if (obj == null) {
				return null;
			}
			return global::haxe.root.Std.@string(obj);
		}

		public static int toInt(object obj) {
			if (obj == null) {
				return 0;
			}
			if (obj is int) {
				return (int) obj;
			}
			if (obj is double) {
				return (int) (double) obj;
			}
			if (obj is float) {
				return (int) (float) obj;
			}
			if (obj is string) {
				return toInt(global::haxe.root.Std.parseInt((string) obj));
			}
			return Convert.ToInt32(obj, CultureInfo.InvariantCulture);
		}

		public static double toDouble(object obj) {
			if (obj == null) {
				return 0.0;
			}
			if (obj is double) {
				return (double) obj;
			}
			if (obj is int) {
				return (int) obj;
			}
			return Convert.ToDouble(obj, CultureInfo.InvariantCulture);
		}

		public static bool toBool(object obj) {
			if (obj == null) {
				return false;
			}
			return (bool) obj;
		}

		public static bool isNumber(object obj) {
			return obj is int || obj is double || obj is uint || obj is long || obj is float || obj is short || obj is byte || obj is sbyte || obj is ushort || obj is ulong || obj is decimal;
		}

		/// <summary>
		/// Numbers by value, strings ordinally; null is lower than anything else.
		/// </summary>
		public static int compare(object v1, object v2) {
			if (v1 == v2) {
				return 0;
			}
			if (v1 == null) {
				return -1;
			}
			if (v2 == null) {
				return 1;
			}
			if (isNumber(v1) && isNumber(v2)) {
				return toDouble(v1).CompareTo(toDouble(v2));
			}
			string s1 = v1 as string;
			string s2 = v2 as string;
			if (s1 != null && s2 != null) {
				return string.CompareOrdinal(s1, s2);
			}
			IComparable c = v1 as IComparable;
			if (c != null) {
				return c.CompareTo(v2);
			}
			throw new ArgumentException("Cannot compare " + v1.GetType().Name + " and " + v2.GetType().Name);
		}

		/// <summary>
		/// Numbers by value whatever their type, strings by content, anything else by reference.
		/// </summary>
		public static bool eq(object v1, object v2) {
			if (ReferenceEquals(v1, v2)) {
				return true;
			}
			if (v1 == null || v2 == null) {
				return false;
			}
			if (isNumber(v1) && isNumber(v2)) {
				return toDouble(v1) == toDouble(v2);
			}
			string s1 = v1 as string;
			if (s1 != null) {
				return s1.Equals(v2 as string);
			}
			if (v1 is bool && v2 is bool) {
				return (bool) v1 == (bool) v2;
			}
			if (v1 is Function) {
				return v1.Equals(v2);
			}
			return false;
		}

		public static string concat(string s1, string s2) {
			return (s1 ?? "null") + (s2 ?? "null");
		}
	}
}
