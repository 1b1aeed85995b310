/*
 * Builds a DispatchingDictionary with string keys and DefData_OfferDef values from one raw dynamic
 * value. Delegate takes the identity key converter new_521__Fun_3 and the value converter
 * new_521__Fun_2. It creates each on first use and keeps it in that class's static __hx_current.
 * It then gives both delegates and the raw value to the dictionary constructor.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_new_521__Fun_1 : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_1 __hx_current;
		
		public   PlayerOffers_new_521__Fun_1() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			object v2 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (( (double) (__fn_float1) )) : ((object) (__fn_dyn1)));
			return this.Delegate(v2);
		}
		
		
		public   global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef> Delegate(object v2){
			global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_3 keyFun;
			// A stored instance is reused, so every later call shares the same converter object
			// per class instead of allocating another.
			if (( global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_3.__hx_current != null )) {
				keyFun = global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_3.__hx_current;
			}
			else {
				keyFun = new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_3();
				global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_3.__hx_current = keyFun;
			}
			
			global::System.Func<string, string> keyDelegate = new global::System.Func<string, string>(keyFun.Delegate);
			global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_2 valueFun;
			if (( global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_2.__hx_current != null )) {
				valueFun = global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_2.__hx_current;
			}
			else {
				valueFun = new global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_2();
				global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_2.__hx_current = valueFun;
			}
			
			// v2 is forwarded unchanged; applying the key and value converters to it is left to
			// DispatchingDictionary.
			return new global::elravan.clientapi.DispatchingDictionary<string, global::evtedor.slapi.commonTypes.DefData_OfferDef, global::evtedor.slapi.commonTypes.DefData_OfferDef>(keyDelegate, new global::System.Func<object, global::evtedor.slapi.commonTypes.DefData_OfferDef>(valueFun.Delegate), v2);
		}
		
		
	}
}
