/*
 * Identity key converter. __hx_invoke1_o stringifies its one argument through Runtime.toString,
 * taking the double when the object slot is Runtime.undefined, and Delegate passes that string
 * back without change.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_Dispatch_521__Fun_6 : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_Dispatch_521__Fun_6 __hx_current;
		
		public   PlayerOffers_Dispatch_521__Fun_6() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k1 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)));
			return this.Delegate(k1);
		}
		
		
		public   string Delegate(string k1){
			return k1;
		}
		
		
	}
}
