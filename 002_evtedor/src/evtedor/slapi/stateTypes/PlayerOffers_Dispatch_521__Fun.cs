/*
 * Turns a dynamic array into an OfferState array of the same length, building each OfferState from
 * the matching element. __hx_invoke1_o boxes the double when the object slot holds
 * Runtime.undefined, and Delegate casts the value to haxe.root.Array.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_Dispatch_521__Fun : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun __hx_current;
		
		public   PlayerOffers_Dispatch_521__Fun() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v4 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (( (double) (__fn_float1) )) : ((object) (__fn_dyn1)));
			return this.Delegate(v4);
		}
		
		
		public   global::evtedor.slapi.stateTypes.OfferState[] Delegate(object v4){
			global::haxe.root.Array raw = ((global::haxe.root.Array) (v4) );
			int size = raw.length;
			global::evtedor.slapi.stateTypes.OfferState[] ret = new global::evtedor.slapi.stateTypes.OfferState[size];
			// Post-decrement visits indices length-1 down to 0, so with length 3 it fills 2, 1, 0;
			// length 0 skips the loop and returns an empty array.
			while (((size--) > 0)) {
				ret[size] = new global::evtedor.slapi.stateTypes.OfferState(raw.__get(size));
			}
			
			return ret;
		}
		
		
	}
}
