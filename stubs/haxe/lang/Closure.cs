// Stand-in for the Haxe C# runtime (haxe.lang.Closure): a method of an object taken as a function
// value; calling it calls the method by name and hash.
namespace haxe.lang {
	public class Closure : Function {
		public readonly object obj;
		public readonly string field;
		public readonly int hash;

		public Closure(object obj, string field, int hash) : base(0, 0) {
			this.obj = obj;
			this.field = field;
			this.hash = hash;
		}

		static object arg(double f, object dyn) {
			return dyn == Runtime.undefined ? (object) f : dyn;
		}

		public override object __hx_invoke0_o() {
			return __hx_invokeDynamic(new global::haxe.root.Array<object>());
		}

		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return __hx_invokeDynamic(new global::haxe.root.Array<object>(new object[] { arg(__fn_float1, __fn_dyn1) }));
		}

		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return Runtime.toDouble(__hx_invoke1_o(__fn_float1, __fn_dyn1));
		}

		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			return __hx_invokeDynamic(new global::haxe.root.Array<object>(new object[] { arg(__fn_float1, __fn_dyn1), arg(__fn_float2, __fn_dyn2) }));
		}

		public override object __hx_invokeDynamic(global::haxe.root.Array dynArgs) {
			return Runtime.callField(obj, field, hash, dynArgs);
		}

		public override bool Equals(object other) {
			Closure c = other as Closure;
			return c != null && c.obj == obj && c.hash == hash;
		}

		public override int GetHashCode() {
			return (obj == null ? 0 : obj.GetHashCode()) ^ hash;
		}
	}
}
