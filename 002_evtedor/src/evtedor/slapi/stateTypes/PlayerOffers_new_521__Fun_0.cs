/*
 * Identity string converter. __hx_invoke1_o stringifies its argument with Runtime.toString, using
 * the double when the object slot is the undefined sentinel, and Delegate returns that string
 * unchanged.
 */
namespace evtedor.slapi.stateTypes {
	public class PlayerOffers_new_521__Fun_0 : haxe.lang.Function {
		public static   global::evtedor.slapi.stateTypes.PlayerOffers_new_521__Fun_0 __hx_current;
		
		public   PlayerOffers_new_521__Fun_0() : base(1, 0) {
		}
		
		
		
		
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
			string k4 = ((__fn_dyn1 == haxe.lang.Runtime.undefined) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)));
			return this.Delegate(k4);
		}
		
		
		public   string Delegate(string k4){
			return k4;
		}
		
		
	}
}
