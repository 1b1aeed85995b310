/*
 * Defines eight one-argument function objects in two identical groups of four. Each group has two
 * that turn any argument into an int and two that turn it into a string. Each invoke override
 * first recovers a single boxed argument from the double-or-dynamic slot pair, then hands it to
 * Delegate, which does the conversion. The int converters override the double-returning entry
 * point and widen their result. The string converters override the object-returning one, and the
 * second base constructor argument matches that choice.
 */
namespace evtedor.slapi.stateTypes
{
    public class MonsterStats_Dispatch_521__Fun : global::haxe.lang.Function
    {
        /// <summary>
        /// base(1, 1) pairs with the double-returning __hx_invoke1_f override below: one argument
        /// and a numeric result.
        /// </summary>
        public   MonsterStats_Dispatch_521__Fun() : base(1, 1)
        {
        }


        public static global::evtedor.slapi.stateTypes.MonsterStats_Dispatch_521__Fun __hx_current;

        public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
        {
            // If the dynamic slot is Runtime.undefined, the caller passed a raw double, which is
            // boxed so that toInt receives an object either way.
            object v1 = ( (object) (((object) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((object) (__fn_float1)) : __fn_dyn1)) ) );
            // The int from Delegate is widened to double to fit this entry point, so 7 is returned
            // as 7.0 with no loss.
            return ((double) (((int) (this.Delegate(v1)) )) );
        }


        public   int Delegate(object v1)
        {
            return global::haxe.lang.Runtime.toInt(v1);
        }

    }
    public class MonsterStats_Dispatch_521__Fun_0 : global::haxe.lang.Function
    {
        /// <summary>
        /// base(1, 0) pairs with the object-returning __hx_invoke1_o override below.
        /// </summary>
        public   MonsterStats_Dispatch_521__Fun_0() : base(1, 0)
        {
        }


        public static global::evtedor.slapi.stateTypes.MonsterStats_Dispatch_521__Fun_0 __hx_current;

        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            // Both slots go through Runtime.toString, so a number passed in the double slot still
            // arrives at Delegate as a string.
            string k1 = ( (string) (((string) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) )) )) ) );
            return this.Delegate(k1);
        }


        public   string Delegate(string k1)
        {
            // Returns the string unchanged, because the invoke override has already done the
            // conversion; a direct call to Delegate converts nothing.
            return k1;
        }

    }
    public class MonsterStats_Dispatch_521__Fun_1 : global::haxe.lang.Function
    {
        public   MonsterStats_Dispatch_521__Fun_1() : base(1, 1)
        {
        }


        public static global::evtedor.slapi.stateTypes.MonsterStats_Dispatch_521__Fun_1 __hx_current;

        public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
        {
            // Uses the same slot recovery as MonsterStats_Dispatch_521__Fun, and the two classes
            // have identical bodies.
            object v = ( (object) (((object) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((object) (__fn_float1)) : __fn_dyn1)) ) );
            return ((double) (((int) (this.Delegate(v)) )) );
        }


        public   int Delegate(object v)
        {
            // The only conversion happens here, and the caller widens the resulting int to double.
            return global::haxe.lang.Runtime.toInt(v);
        }

    }
    public class MonsterStats_Dispatch_521__Fun_2 : global::haxe.lang.Function
    {
        public   MonsterStats_Dispatch_521__Fun_2() : base(1, 0)
        {
        }


        public static global::evtedor.slapi.stateTypes.MonsterStats_Dispatch_521__Fun_2 __hx_current;

        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            // Converts to a string as MonsterStats_Dispatch_521__Fun_0 does, including for
            // arguments that arrive in the double slot.
            string k = ( (string) (((string) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) )) )) ) );
            return this.Delegate(k);
        }


        public   string Delegate(string k)
        {
            // This is an identity step: the string was already produced by the invoke override.
            return k;
        }

    }
    public class MonsterStats_new_521__Fun : global::haxe.lang.Function
    {
        /// <summary>
        /// Has the same shape as the Dispatch int converters: one argument with a double-returning
        /// entry point.
        /// </summary>
        public   MonsterStats_new_521__Fun() : base(1, 1)
        {
        }


        public static global::evtedor.slapi.stateTypes.MonsterStats_new_521__Fun __hx_current;

        public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
        {
            // Boxes the double-slot value when the dynamic slot is Runtime.undefined, as the other
            // int converters do.
            object v1 = ( (object) (((object) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((object) (__fn_float1)) : __fn_dyn1)) ) );
            // Converts the argument with toInt and widens the int to double for the float entry
            // point.
            return ((double) (((int) (this.Delegate(v1)) )) );
        }


        public   int Delegate(object v1)
        {
            return global::haxe.lang.Runtime.toInt(v1);
        }

    }
    public class MonsterStats_new_521__Fun_0 : global::haxe.lang.Function
    {
        public   MonsterStats_new_521__Fun_0() : base(1, 0)
        {
        }


        public static global::evtedor.slapi.stateTypes.MonsterStats_new_521__Fun_0 __hx_current;

        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            // Runtime.toString applies to both slots, so the string converters never pass a raw
            // number to Delegate.
            string k1 = ( (string) (((string) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) )) )) ) );
            return this.Delegate(k1);
        }


        public   string Delegate(string k1)
        {
            return k1;
        }

    }
    public class MonsterStats_new_521__Fun_1 : global::haxe.lang.Function
    {
        public   MonsterStats_new_521__Fun_1() : base(1, 1)
        {
        }


        public static global::evtedor.slapi.stateTypes.MonsterStats_new_521__Fun_1 __hx_current;

        public override   double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
        {
            object v = ( (object) (((object) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((object) (__fn_float1)) : __fn_dyn1)) ) );
            // Follows the same path as MonsterStats_new_521__Fun: recover the argument, apply
            // toInt, widen to double.
            return ((double) (((int) (this.Delegate(v)) )) );
        }


        public   int Delegate(object v)
        {
            return global::haxe.lang.Runtime.toInt(v);
        }

    }
    public class MonsterStats_new_521__Fun_2 : global::haxe.lang.Function
    {
        public   MonsterStats_new_521__Fun_2() : base(1, 0)
        {
        }


        public static global::evtedor.slapi.stateTypes.MonsterStats_new_521__Fun_2 __hx_current;

        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            string k = ( (string) (((string) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) )) )) ) );
            // Returns the already converted string unchanged.
            return this.Delegate(k);
        }


        public   string Delegate(string k)
        {
            return k;
        }

    }
}
