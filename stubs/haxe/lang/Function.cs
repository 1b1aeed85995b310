// Stand-in for the Haxe C# runtime (haxe.lang.Function): the base of closures. A number argument
// may come in the double slot with Runtime.undefined in the object slot.
namespace haxe.lang {
	public class Function {
		/// <summary>
		/// type 0 functions implement the object-returning entry points, type 1 the double-returning
		/// ones; each form falls back on the other.
		/// </summary>
		public readonly int __hx_arity;
		public readonly int __hx_type;

		public Function(int arity, int type) {
			__hx_arity = arity;
			__hx_type = type;
		}

		public virtual object __hx_invoke0_o() {
			throw HaxeException.wrap("Function called with the wrong number of arguments");
		}

		public virtual object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			if (__hx_type == 1) {
				return __hx_invoke1_f(__fn_float1, __fn_dyn1);
			}
			throw HaxeException.wrap("Function called with the wrong number of arguments");
		}

		public virtual double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			if (__hx_type == 0) {
				return Runtime.toDouble(__hx_invoke1_o(__fn_float1, __fn_dyn1));
			}
			throw HaxeException.wrap("Function called with the wrong number of arguments");
		}

		public virtual object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			throw HaxeException.wrap("Function called with the wrong number of arguments");
		}

		/// <summary>
		/// Calls the function with the arguments of an array, by their number.
		/// </summary>
		public virtual object __hx_invokeDynamic(global::haxe.root.Array dynArgs) {
			int n = dynArgs == null ? 0 : dynArgs.length;
			switch (n) {
				case 0:
					return __hx_invoke0_o();
				case 1:
					return __hx_invoke1_o(0.0, dynArgs[0]);
				case 2:
					return __hx_invoke2_o(0.0, dynArgs[0], 0.0, dynArgs[1]);
				default:
					throw HaxeException.wrap("Too many arguments: " + n);
			}
		}
	}
}
