/*
 * A one-argument Haxe function object that turns any value into a string through the Haxe
 * runtime's toString. Callers reach it through __hx_invoke1_o, which passes one double slot and
 * one object slot. When the object slot holds the runtime's undefined marker, the double is boxed
 * and used instead, so a numeric argument such as 3.5 is stringified just like an object.
 */
using System;
using System.Collections.Concurrent;
using elravan.clientapi;
using haxe.lang;
using haxe.root;

namespace evtedor.slapi.stateTypes {
	public class RegionState_Dispatch_521__Fun : Function {
		public    RegionState_Dispatch_521__Fun() : base(1, 0) {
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
		
		
		public new static global::evtedor.slapi.stateTypes.RegionState_Dispatch_521__Fun __hx_current;
		
	}
	
}
