/*
 * Wraps one raw dynamic value in a new OfferState. __hx_invoke1_o takes the boxed double when the
 * object argument is the Runtime.undefined sentinel, and the object otherwise, then forwards it to
 * Delegate.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_Dispatch_521__Fun_5 : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_5 __hx_current;
		
		public   PlayerOffers_Dispatch_521__Fun_5() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v1 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (( (double) (__fn_float1) )) : ((object) (__fn_dyn1)));
			return this.Delegate(v1);
		}
		
		
		public   global::evtedor.slapi.stateTypes.OfferState Delegate(object v1){
			return new global::evtedor.slapi.stateTypes.OfferState(v1);
		}
		
		
	}
}
