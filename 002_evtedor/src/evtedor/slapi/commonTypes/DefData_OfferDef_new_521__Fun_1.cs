/*
 * Single-argument function object whose Delegate converts the argument to an int with
 * Runtime.toInt, returned through the double-typed __hx_invoke1_f.
 */
using System;
using haxe.lang;

namespace evtedor.slapi.commonTypes
{
	public class DefData_OfferDef_new_521__Fun_1 : global::haxe.lang.Function
	{
		public    DefData_OfferDef_new_521__Fun_1()
			: base(1, 1)
		{
			unchecked
			{
			}
		}
		
		
		public static   global::evtedor.slapi.commonTypes.DefData_OfferDef_new_521__Fun_1 __hx_current;
		
		public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			unchecked
			{
				// A Runtime.undefined __fn_dyn1 marks a raw numeric argument, which is boxed from
				// __fn_float1 before conversion.
				object v = ( (global::haxe.lang.Runtime.undefined == __fn_dyn1) ? ((object) (__fn_float1)) : (__fn_dyn1) );
				return this.Delegate(v);
			}
		}
		
		
		public   int Delegate(object v)
		{
			unchecked
			{
				return global::haxe.lang.Runtime.toInt(v);
			}
		}
		
	}
}
