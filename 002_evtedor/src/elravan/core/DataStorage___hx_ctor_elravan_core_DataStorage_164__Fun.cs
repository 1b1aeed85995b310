/*
 * Default validator that DataStorage installs for writes and deletes. It only reads the path
 * argument and returns null, so every Array path passes.
 */
#pragma warning disable 109


namespace elravan.core {
	public class DataStorage___hx_ctor_elravan_core_DataStorage_164__Fun : global::haxe.lang.Function {
		
		public DataStorage___hx_ctor_elravan_core_DataStorage_164__Fun() : base(1, 0) {
		}
		
		
		public static global::elravan.core.DataStorage___hx_ctor_elravan_core_DataStorage_164__Fun __hx_current;
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				#line 164 "haxe/elravan/core/ReadWriteStorage.hx"
				// The argument comes from the dynamic slot, unless that slot holds
				// Runtime.undefined, in which case the numeric slot is used.
				global::haxe.root.Array path = ( (( __fn_dyn1 == global::haxe.lang.Runtime.undefined )) ? (((global::haxe.root.Array) (((object) (((double) (__fn_float1) ))) ))) : (((global::haxe.root.Array) (__fn_dyn1) )) );
			}
			#line default
			return default(object);
		}
	}
}


#pragma warning restore 109
