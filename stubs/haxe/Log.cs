// Stand-in for the Haxe C# runtime (haxe.Log): the replaceable trace function.
namespace haxe {
	public static class Log {
		/// <summary>
		/// Called as trace(value, posInfos); prints "file:line: value" until it is replaced.
		/// </summary>
		public static global::haxe.lang.Function trace = new DefaultTrace();

		class DefaultTrace : global::haxe.lang.Function {
			public DefaultTrace() : base(2, 0) {
			}

			public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
				object v = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? (object) __fn_float1 : __fn_dyn1;
				object infos = __fn_dyn2 == global::haxe.lang.Runtime.undefined ? null : __fn_dyn2;
				string text = global::haxe.root.Std.@string(v);
				if (infos != null) {
					text = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(infos, "fileName")) + ":" + global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(infos, "lineNumber")) + ": " + text;
				}
				System.Console.WriteLine(text);
				return null;
			}
		}
	}
}
