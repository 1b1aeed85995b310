/*
 * Function object that converts one argument to an int through Runtime.toInt; the runtime reaches
 * it via __hx_invoke1_f.
 */
using System;
using haxe.lang;

namespace evtedor.slapi.commonTypes
{
	public class DefData_OfferDef_new_521__Fun : global::haxe.lang.Function
	{
		public    DefData_OfferDef_new_521__Fun()
			: base(1, 1)
		{
			unchecked
			{
			}
		}
		
		
		public static   global::evtedor.slapi.commonTypes.DefData_OfferDef_new_521__Fun __hx_current;
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			unchecked
			{
				// When __fn_dyn1 is Runtime.undefined, the argument came as a raw number, so it is
				// boxed from __fn_float1 instead.
				object v1 = ( (global::haxe.lang.Runtime.undefined == __fn_dyn1) ? ((object) (__fn_float1)) : (__fn_dyn1) );
				return this.Delegate(v1);
			}
		}
		
		
		public   int Delegate(object v1)
		{
			unchecked
			{
				return global::haxe.lang.Runtime.toInt(v1);
			}
		}
		
	}
}
