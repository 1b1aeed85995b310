/*
 * Delegate returns its string argument unchanged. __hx_invoke1_o first converts the argument with
 * Runtime.toString, reading the boxed double when the object slot equals Runtime.undefined.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_new_521__Fun_4 : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_4 __hx_current;
		
		public   PlayerOffers_new_521__Fun_4() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k2 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)));
			return this.Delegate(k2);
		}
		
		
		public   string Delegate(string k2){
			return k2;
		}
		
		
	}
}
