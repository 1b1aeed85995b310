/*
 * Single-argument function object that returns its argument as a string; __hx_invoke1_o does the
 * conversion and Delegate passes the text through unchanged.
 */
using System;
using haxe.lang;

namespace evtedor.slapi.commonTypes
{
	public class DefData_OfferDef_new_521__Fun_2 : global::haxe.lang.Function
	{
		public    DefData_OfferDef_new_521__Fun_2()
			: base(1, 0)
		{
			unchecked
			{
			}
		}
		
		
		public static   global::evtedor.slapi.commonTypes.DefData_OfferDef_new_521__Fun_2 __hx_current;
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			unchecked
			{
				// Either slot may carry the argument: __fn_float1 is read only when __fn_dyn1 is
				// Runtime.undefined.
				string k = ( (global::haxe.lang.Runtime.undefined == __fn_dyn1) ? (global::haxe.lang.Runtime.toString(((double) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
				return this.Delegate(k);
			}
		}
		
		
		public   string Delegate(string k)
		{
			unchecked
			{
				return k;
			}
		}
		
	}
}
