/*
 * Identity key converter that Fun_1 caches in __hx_current and hands to a DispatchingDictionary.
 * __hx_invoke1_o stringifies its argument with Runtime.toString, and Delegate returns the string
 * unchanged.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_Dispatch_521__Fun_3 : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_3 __hx_current;
		
		public   PlayerOffers_Dispatch_521__Fun_3() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k3 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)));
			return this.Delegate(k3);
		}
		
		
		public   string Delegate(string k3){
			return k3;
		}
		
		
	}
}
