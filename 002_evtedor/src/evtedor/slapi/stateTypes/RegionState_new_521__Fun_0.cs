/*
 * A one-argument Haxe function object that hands back its key as a string. __hx_invoke1_o first
 * converts the argument with Runtime.toString. It uses the boxed double slot when the object slot
 * is the undefined marker, and the object slot otherwise. Delegate then returns that string as is.
 */
using System;
using System.Collections.Concurrent;
using elravan.clientapi;
using haxe.lang;
using haxe.root;

namespace evtedor.slapi.stateTypes {
	public class RegionState_new_521__Fun_0 : Function {
		public    RegionState_new_521__Fun_0() : base(1, 0) {
			unchecked {
			}
			#line default
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				return this.Delegate(( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString(((object) (((double) (__fn_float1))) )) : global::haxe.lang.Runtime.toString(__fn_dyn1) ));
			}
			#line default
		}
		
		
		public string Delegate(string k) {
			unchecked {
				return k;
			}
			#line default
		}
		
		
		public new static global::evtedor.slapi.stateTypes.RegionState_new_521__Fun_0 __hx_current;
		
	}
	
}
