/*
 * Defines three single-argument function objects for the haxe runtime, each with a static
 * __hx_current slot and a typed Delegate that __hx_invoke1_o forwards to. The invoke entry
 * receives its argument either as a double or as an object, and uses the double only when the
 * object equals Runtime.undefined. Two of them turn the argument into a string and return it
 * unchanged, and the third converts an array into a new int[].
 */
using System;
using elravan.clientapi;

namespace evtedor.slapi.stateTypes
{
	public class MissionState_Dispatch_521__Fun_0 : global::haxe.lang.Function
	{
		public static MissionState_Dispatch_521__Fun_0 __hx_current;
		
		public MissionState_Dispatch_521__Fun_0() : base(1, 0)
		{
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// A number passed in the double slot is boxed and turned into a string by
			// Runtime.toString, so Delegate always receives a string key.
			string k1 = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined)) ) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k1);
		}
		
		
		public  string Delegate(string k)
		{
			return k;
		}
		
	}


	public class MissionState_Dispatch_521__Fun : global::haxe.lang.Function
	{
		public static MissionState_Dispatch_521__Fun __hx_current;
		
		public MissionState_Dispatch_521__Fun() : base(1, 0)
		{
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			// Boxing the double means Delegate always receives an object, whichever slot carried
			// the argument.
			object v = global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((object) (__fn_float1) ) : __fn_dyn1;
			return this.Delegate(v);
		}
		
		
		public  int[] Delegate(object v)
		{
			int[] def = null;
			global::haxe.root.Array result = (global::haxe.root.Array) (v);
			int this1 = result.length;
			int[] this2 = new int[this1];
			// This is the same countdown copy used elsewhere: a three-element array fills indexes
			// 2, 1 and 0 of a new int[3], each through Runtime.toInt.
			while ((this1-- > 0))
			{
				this2[this1] = (global::haxe.lang.Runtime.toInt(result.__get(this1)));
			}
			def = this2;
			return def;
		}
		
	}


	public class MissionState_new_521__Fun_0 : global::haxe.lang.Function
	{
		public static MissionState_new_521__Fun_0 __hx_current;
		
		public MissionState_new_521__Fun_0() : base(1, 0)
		{
		}
		
		
		public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
		{
			string k1 = ( (__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined)) ) ? (global::haxe.lang.Runtime.toString(((object) (__fn_float1) ))) : (global::haxe.lang.Runtime.toString(__fn_dyn1)) );
			return this.Delegate(k1);
		}
		
		
		public  string Delegate(string k)
		{
			return k;
		}
		
	}
}
