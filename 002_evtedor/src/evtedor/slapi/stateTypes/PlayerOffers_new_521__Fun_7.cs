/*
 * Builds a new OfferState from one raw dynamic value. __hx_invoke1_o substitutes the boxed double
 * whenever the object slot holds Runtime.undefined, before calling Delegate.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_new_521__Fun_7 : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_7 __hx_current;
		
		public   PlayerOffers_new_521__Fun_7() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (( (double) (__fn_float1) )) : ((object) (__fn_dyn1)));
			return this.Delegate(v);
		}
		
		
		public   global::evtedor.slapi.stateTypes.OfferState Delegate(object v){
			return new global::evtedor.slapi.stateTypes.OfferState(v);
		}
		
		
	}
}
