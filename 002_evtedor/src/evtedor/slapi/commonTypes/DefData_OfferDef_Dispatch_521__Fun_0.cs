/*
 * Function object that turns one argument into a string and returns it; Delegate is the identity,
 * so all conversion happens in __hx_invoke1_o.
 */
using System;
using haxe.lang;

namespace evtedor.slapi.commonTypes
{
	public class DefData_OfferDef_Dispatch_521__Fun_0 : global::haxe.lang.Function
	{
		public    DefData_OfferDef_Dispatch_521__Fun_0()
			: base(1, 0)
		{
			unchecked
			{
			}
		}
		
		
		public static   global::evtedor.slapi.commonTypes.DefData_OfferDef_Dispatch_521__Fun_0 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked
			{
				// The raw number in __fn_float1 is used only when __fn_dyn1 is Runtime.undefined;
				// otherwise the boxed value is converted.
				string k = ( (global::haxe.lang.Runtime.undefined == __fn_dyn1) ? (global::haxe.lang.Runtime.toString(((double) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
				return this.Delegate(k);
			}
		}
		
		
		public   string Delegate(string k1)
		{
			unchecked
			{
				return k1;
			}
		}
		
	}
}
