/*
 * Value converter that wraps one raw dynamic value in a new DefData_OfferDef, boxing a number that
 * arrives through the double slot of __hx_invoke1_o. Fun_1's Delegate hands this Delegate to a
 * DispatchingDictionary.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_Dispatch_521__Fun_2 : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_2 __hx_current;
		
		public   PlayerOffers_Dispatch_521__Fun_2() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v3 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (( (double) (__fn_float1) )) : ((object) (__fn_dyn1)));
			return this.Delegate(v3);
		}
		
		
		public   global::evtedor.slapi.commonTypes.DefData_OfferDef Delegate(object v3){
			return new global::evtedor.slapi.commonTypes.DefData_OfferDef(v3);
		}
		
		
	}
}
