/*
 * A one-argument Haxe function object whose Delegate returns its string argument unchanged. The
 * string conversion happens earlier, in __hx_invoke1_o. If the object slot is the runtime's
 * undefined marker, the double slot is boxed and converted with Runtime.toString. Otherwise the
 * object itself is converted, so Delegate always receives a string.
 */
using System;
using System.Collections.Concurrent;
using elravan.clientapi;
using haxe.lang;
using haxe.root;

namespace evtedor.slapi.stateTypes {
	public class RegionState_Dispatch_521__Fun_0 : Function {
		public    RegionState_Dispatch_521__Fun_0() : base(1, 0) {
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
		
		
		/// <summary>
		/// Identity on an already converted string; a null k comes back as null.
		/// </summary>
		public string Delegate(string k) {
			unchecked {
				return k;
			}
			#line default
		}
		
		
		public new static global::evtedor.slapi.stateTypes.RegionState_Dispatch_521__Fun_0 __hx_current;
		
	}
	
}
