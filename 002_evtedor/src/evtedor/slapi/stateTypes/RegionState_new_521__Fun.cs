/*
 * A one-argument Haxe function object that returns Runtime.toString of whatever it receives. Its
 * __hx_invoke1_o entry takes a double slot and an object slot. It falls back to the boxed double
 * only when the object slot equals the runtime's undefined marker, which lets numeric calls avoid
 * a separate object argument.
 */
using System;
using System.Collections.Concurrent;
using elravan.clientapi;
using haxe.lang;
using haxe.root;

namespace evtedor.slapi.stateTypes {
	public class RegionState_new_521__Fun : Function {
		public    RegionState_new_521__Fun() : base(1, 0) {
			unchecked {
			}
			#line default
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			unchecked {
				return this.Delegate(( (__fn_dyn1 == haxe.lang.Runtime.undefined) ? ((object) (__fn_float1) ) : __fn_dyn1 ));
			}
			#line default
		}
		
		
		public string Delegate(object v) {
			unchecked {
				return global::haxe.lang.Runtime.toString(v);
			}
			#line default
		}
		
		
		public new static global::evtedor.slapi.stateTypes.RegionState_new_521__Fun __hx_current;
		
	}
	
}
