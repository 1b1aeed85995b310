/*
 * Wraps a one-argument function that copies a dynamic array into a new int array, converting each
 * element with Runtime.toInt.
 */
namespace evtedor.slapi.stateTypes
{
    public class MissionState_new_521__Fun : global::haxe.lang.Function
    {
        public   MissionState_new_521__Fun() : base(1, 0)
        {
        }


        public static global::evtedor.slapi.stateTypes.MissionState_new_521__Fun __hx_current;

        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1)
        {
            // A Runtime.undefined dynamic slot means the argument came in the double slot, so that
            // value is boxed and used instead.
            object v = ( (object) (((object) (global::haxe.lang.Runtime.undefined == __fn_dyn1 ? ((object) (__fn_float1)) : __fn_dyn1)) ) );
            return this.Delegate(v);
        }


        public   int[] Delegate(object v)
        {
            global::haxe.root.Array<object> source = ((global::haxe.root.Array<object>) (v) );
            int index = source.length;
            int[] result = new int[index];
            // Post-decrement fills from the end: a length of 3 writes indices 2, 1 and 0, and an
            // empty array gives an empty result.
            while (index-- > 0)
            {
                result[index] = global::haxe.lang.Runtime.toInt(source.__get(index));
            }
            return result;
        }

    }
}
