/*
 * Delegate returns the given string unchanged. __hx_invoke1_o converts its argument with
 * Runtime.toString first, reading the double slot when the object slot is the undefined sentinel.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_new_521__Fun_8 : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_8 __hx_current;
		
		public   PlayerOffers_new_521__Fun_8() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)));
			return this.Delegate(k);
		}
		
		
		public   string Delegate(string k){
			return k;
		}
		
		
	}
}
