// Stand-in for the Haxe C# runtime (haxe.lang.HxObject): the base of every generated class, with
// the defaults of the dynamic field protocol that the generated switches fall back to.
namespace haxe.lang {
	public class HxObject : haxe.lang.IHxObject {
		public HxObject() {
		}

		public virtual bool __hx_deleteField(string @field, int hash) {
			return false;
		}

		public virtual object __hx_lookupField(string @field, int hash, bool throwErrors, bool isCheck) {
			if (isCheck) {
				return Runtime.undefined;
			}
			if (throwErrors) {
				throw HaxeException.wrap("Field not found: " + @field);
			}
			return null;
		}

		public virtual double __hx_lookupField_f(string @field, int hash, bool throwErrors) {
			if (throwErrors) {
				throw HaxeException.wrap("Field not found or incompatible field type: " + @field);
			}
			return 0.0;
		}

		public virtual object __hx_lookupSetField(string @field, int hash, object value) {
			throw HaxeException.wrap("Cannot access field for writing: " + @field);
		}

		public virtual double __hx_lookupSetField_f(string @field, int hash, double value) {
			throw HaxeException.wrap("Cannot access field for writing or incompatible type: " + @field);
		}

		public virtual double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			__hx_setField(@field, hash, value, handleProperties);
			return value;
		}

		public virtual object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			return __hx_lookupSetField(@field, hash, value);
		}

		public virtual object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			return __hx_lookupField(@field, hash, throwErrors, isCheck);
		}

		public virtual double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			object value = __hx_getField(@field, hash, throwErrors, false, handleProperties);
			return Runtime.toDouble(value);
		}

		/// <summary>
		/// A field that holds a function is called with the given arguments; a method that the
		/// generated switch does not list is called through reflection.
		/// </summary>
		public virtual object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			Function fn = __hx_getField(@field, hash, false, false, false) as Function;
			Closure self = fn as Closure;
			if (fn == null || (self != null && self.obj == this && self.hash == hash)) {
				return Runtime.slowCallField(this, @field, dynargs);
			}
			return fn.__hx_invokeDynamic(dynargs);
		}

		/// <summary>
		/// The generated classes override one of three forms; Reflect.fields enters through the
		/// Array&lt;object&gt; form, which goes on to the plain Array form.
		/// </summary>
		public virtual void __hx_getFields(global::haxe.root.Array baseArr) {
		}

		public virtual void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			__hx_getFields((global::haxe.root.Array) baseArr);
		}

		public virtual void __hx_getFields(global::haxe.root.Array<string> baseArr) {
			__hx_getFields((global::haxe.root.Array) baseArr);
		}
	}
}
