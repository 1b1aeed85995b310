/*
 * Holds four one-argument function objects in two identical pairs. In each pair, one wraps its
 * argument in a new OwnedUpgrade and the other turns its argument into a string. Both kinds
 * override the object-returning invoke entry point, which matches base(1, 0), and pass the
 * recovered argument on to Delegate.
 */
namespace evtedor.slapi.stateTypes
{
    public class OwnedWeapon_Dispatch_521__Fun : global::haxe.lang.Function
    {
        public   OwnedWeapon_Dispatch_521__Fun() : base(1, 0)
        {
        }


        public static global::evtedor.slapi.stateTypes.OwnedWeapon_Dispatch_521__Fun __hx_current;

        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            // Runtime.undefined in the dynamic slot means the value arrived as a double, so it is
            // boxed and OwnedUpgrade receives an object in both cases.
            object v = ( (object) (((object) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((object) (__fn_float1)) : __fn_dyn1)) ) );
            return this.Delegate(v);
        }


        public   global::evtedor.slapi.stateTypes.OwnedUpgrade Delegate(object v)
        {
            // A new OwnedUpgrade is built on every call, so two calls with the same argument give
            // two distinct instances.
            return new global::evtedor.slapi.stateTypes.OwnedUpgrade(((object) (v) ));
        }

    }
    public class OwnedWeapon_Dispatch_521__Fun_0 : global::haxe.lang.Function
    {
        public   OwnedWeapon_Dispatch_521__Fun_0() : base(1, 0)
        {
        }


        public static global::evtedor.slapi.stateTypes.OwnedWeapon_Dispatch_521__Fun_0 __hx_current;

        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            // Runtime.toString turns numeric arguments into their string form before Delegate,
            // which returns that string untouched.
            string k = ( (string) (((string) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) )) )) ) );
            return this.Delegate(k);
        }


        public   string Delegate(string k)
        {
            return k;
        }

    }
    public class OwnedWeapon_new_521__Fun : global::haxe.lang.Function
    {
        public   OwnedWeapon_new_521__Fun() : base(1, 0)
        {
        }


        public static global::evtedor.slapi.stateTypes.OwnedWeapon_new_521__Fun __hx_current;

        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            // Has the same body as OwnedWeapon_Dispatch_521__Fun: a double-slot value is boxed
            // before wrapping.
            object v = ( (object) (((object) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((object) (__fn_float1)) : __fn_dyn1)) ) );
            return this.Delegate(v);
        }


        public   global::evtedor.slapi.stateTypes.OwnedUpgrade Delegate(object v)
        {
            // Each invocation allocates a fresh wrapper around the given argument.
            return new global::evtedor.slapi.stateTypes.OwnedUpgrade(((object) (v) ));
        }

    }
    public class OwnedWeapon_new_521__Fun_0 : global::haxe.lang.Function
    {
        public   OwnedWeapon_new_521__Fun_0() : base(1, 0)
        {
        }


        public static global::evtedor.slapi.stateTypes.OwnedWeapon_new_521__Fun_0 __hx_current;

        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            // Uses the same string conversion as OwnedWeapon_Dispatch_521__Fun_0.
            string k = ( (string) (((string) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(((object) (__fn_dyn1) )) )) ) );
            return this.Delegate(k);
        }


        public   string Delegate(string k)
        {
            return k;
        }

    }
}
