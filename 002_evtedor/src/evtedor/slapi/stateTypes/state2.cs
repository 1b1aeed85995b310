/*
 * Supplies one-argument Haxe function objects that turn raw dynamic values into typed results,
 * plus a small options object that holds two command fields and applies path-addressed updates to
 * them. Two sets of twenty converters, the Dispatch set and the new set, behave identically type
 * for type. Each even-numbered type turns its argument into a string key, while each odd-numbered
 * or unnumbered type turns it into an int, a string, an array of IncomingInfo, or a new
 * FriendExchangeInfo, PeriodCounterState, RegionState, ServiceData or TutorialState. Every
 * converter uses the object argument unless it is the runtime's undefined marker, in which case it
 * boxes the numeric argument instead. PlayerData_options is filled once from a dynamic object in
 * its constructor; after that, Dispatch pops field names off a path stack, stores the converted
 * value and raises the matching change event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using elravan.clientapi;
using evtedor.slapi.stateTypes;
using haxe.root;
using haxe.lang;
namespace evtedor.slapi.stateTypes{
/// <summary>
/// Key converter: returns its single argument as a string. Every even-numbered sibling below in
/// both sets has the same body under a different parameter name.
/// </summary>
public class PlayerData_Dispatch_521__Fun_18 : haxe.lang.Function{
/// <summary>
/// No code in these types assigns or reads this static slot, so within them it keeps its default of
/// null.
/// </summary>
public static PlayerData_Dispatch_521__Fun_18 __hx_current;
/// <summary>
/// Built with 1 and 0, the pair used by every converter here that overrides the object-returning
/// __hx_invoke1_o.
/// </summary>
public PlayerData_Dispatch_521__Fun_18() : base(1, 0){
}
/// <summary>
/// The runtime hands over one argument split into a double and an object. When the object half is
/// the undefined marker, the value arrived as a number, so the boxed double is stringified;
/// otherwise the object itself is stringified.
/// </summary>
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    // For example, a call that carries only the number 4 reaches here with __fn_dyn1 undefined, so
    // the key comes from toString on the boxed 4.0 and not from the object slot.
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
/// <summary>
/// The string is already built by __hx_invoke1_o, so this step returns it unchanged.
/// </summary>
public string Delegate(string k){
    return k;
}
}
/// <summary>
/// Value converter that yields an int. It is one of three types in this set built with base(1, 1),
/// and those three are the only ones that override the double-returning __hx_invoke1_f.
/// </summary>
public class PlayerData_Dispatch_521__Fun_17 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_17 __hx_current;
public PlayerData_Dispatch_521__Fun_17() : base(1, 1){
}
public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    // This uses the same undefined check as the key converters, but the chosen argument is passed
    // on as an object rather than turned into a string.
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    // The int from Delegate widens implicitly to the double return type, so a result of 12 comes
    // back as 12.0.
    return this.Delegate(arg);
}
public int Delegate(object v){
    return haxe.lang.Runtime.toInt(v);
}
}
public class PlayerData_Dispatch_521__Fun_16 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_16 __hx_current;
public PlayerData_Dispatch_521__Fun_16() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k1){
    return k1;
}
}
/// <summary>
/// Value converter that yields a string. Unlike the key converters, the stringifying happens in
/// Delegate through Runtime.toString rather than in the invoke method.
/// </summary>
public class PlayerData_Dispatch_521__Fun_15 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_15 __hx_current;
public PlayerData_Dispatch_521__Fun_15() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public string Delegate(object v1){
    return haxe.lang.Runtime.toString(v1);
}
}
public class PlayerData_Dispatch_521__Fun_14 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_14 __hx_current;
public PlayerData_Dispatch_521__Fun_14() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k2){
    return k2;
}
}
/// <summary>
/// Value converter that wraps the argument in a FriendExchangeInfo.
/// </summary>
public class PlayerData_Dispatch_521__Fun_13 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_13 __hx_current;
public PlayerData_Dispatch_521__Fun_13() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public FriendExchangeInfo Delegate(object v2){
    // A new instance is built on every call, so two calls with the same input give two distinct
    // objects.
    return new FriendExchangeInfo(v2);
}
}
public class PlayerData_Dispatch_521__Fun_12 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_12 __hx_current;
public PlayerData_Dispatch_521__Fun_12() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k3){
    return k3;
}
}
/// <summary>
/// Value converter that turns a Haxe array into a typed IncomingInfo array, one element at a time.
/// </summary>
public class PlayerData_Dispatch_521__Fun_11 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_11 __hx_current;
public PlayerData_Dispatch_521__Fun_11() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public IncomingInfo[] Delegate(object v3){
    // A non-null argument that is not a haxe.root.Array makes this cast throw
    // InvalidCastException. A null argument passes the cast and then fails on source.length with
    // NullReferenceException.
    haxe.root.Array source = (haxe.root.Array) v3;
    // The output length matches the source, so an empty source array yields an empty result and
    // the loop below never runs.
    IncomingInfo[] result = new IncomingInfo[source.length];
    // The loop fills slots from the last index down to 0, but each slot i still receives element
    // i, so order is kept. For example, source [a, b, c] fills result[2] from c first, then
    // result[1] from b, then result[0] from a.
    for (int i = result.Length - 1; i >= 0; i--){
        result[i] = new IncomingInfo(source.__get(i));
    }
    return result;
}
}
public class PlayerData_Dispatch_521__Fun_10 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_10 __hx_current;
public PlayerData_Dispatch_521__Fun_10() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k4){
    return k4;
}
}
public class PlayerData_Dispatch_521__Fun_9 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_9 __hx_current;
public PlayerData_Dispatch_521__Fun_9() : base(1, 1){
}
public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
/// <summary>
/// Same int conversion as Fun_17, reached through the same __hx_invoke1_f override.
/// </summary>
public int Delegate(object v4){
    return haxe.lang.Runtime.toInt(v4);
}
}
public class PlayerData_Dispatch_521__Fun_8 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_8 __hx_current;
public PlayerData_Dispatch_521__Fun_8() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k5){
    return k5;
}
}
public class PlayerData_Dispatch_521__Fun_7 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_7 __hx_current;
public PlayerData_Dispatch_521__Fun_7() : base(1, 1){
}
public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
/// <summary>
/// The third int converter in this set; its body matches Fun_17 and Fun_9.
/// </summary>
public int Delegate(object v5){
    return haxe.lang.Runtime.toInt(v5);
}
}
public class PlayerData_Dispatch_521__Fun_6 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_6 __hx_current;
public PlayerData_Dispatch_521__Fun_6() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k6){
    return k6;
}
}
/// <summary>
/// Value converter that wraps its argument in a new PeriodCounterState on each call.
/// </summary>
public class PlayerData_Dispatch_521__Fun_5 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_5 __hx_current;
public PlayerData_Dispatch_521__Fun_5() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public PeriodCounterState Delegate(object v6){
    return new PeriodCounterState(v6);
}
}
public class PlayerData_Dispatch_521__Fun_4 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_4 __hx_current;
public PlayerData_Dispatch_521__Fun_4() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k7){
    return k7;
}
}
/// <summary>
/// Value converter that wraps its argument in a new RegionState on each call.
/// </summary>
public class PlayerData_Dispatch_521__Fun_3 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_3 __hx_current;
public PlayerData_Dispatch_521__Fun_3() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public RegionState Delegate(object v7){
    return new RegionState(v7);
}
}
public class PlayerData_Dispatch_521__Fun_2 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_2 __hx_current;
public PlayerData_Dispatch_521__Fun_2() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k8){
    return k8;
}
}
/// <summary>
/// Value converter that wraps its argument in a new ServiceData on each call.
/// </summary>
public class PlayerData_Dispatch_521__Fun_1 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_1 __hx_current;
public PlayerData_Dispatch_521__Fun_1() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public ServiceData Delegate(object v8){
    return new ServiceData(v8);
}
}
public class PlayerData_Dispatch_521__Fun_0 : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun_0 __hx_current;
public PlayerData_Dispatch_521__Fun_0() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k9){
    return k9;
}
}
/// <summary>
/// The unnumbered type ends the Dispatch set. Like each odd-numbered type, it is a value converter;
/// it builds a TutorialState.
/// </summary>
public class PlayerData_Dispatch_521__Fun : haxe.lang.Function{
public static PlayerData_Dispatch_521__Fun __hx_current;
public PlayerData_Dispatch_521__Fun() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public TutorialState Delegate(object v9){
    return new TutorialState(v9);
}
}
/// <summary>
/// The new set starts here. Each of its twenty types repeats the code of the Dispatch type with the
/// same suffix, so keeping the two sets in step means editing both.
/// </summary>
public class PlayerData_new_521__Fun_18 : haxe.lang.Function{
public static PlayerData_new_521__Fun_18 __hx_current;
public PlayerData_new_521__Fun_18() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k){
    return k;
}
}
public class PlayerData_new_521__Fun_17 : haxe.lang.Function{
public static PlayerData_new_521__Fun_17 __hx_current;
/// <summary>
/// Like Fun_9 and Fun_7 in this set, it passes 1 and 1 to the base and returns its int through
/// __hx_invoke1_f.
/// </summary>
public PlayerData_new_521__Fun_17() : base(1, 1){
}
public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public int Delegate(object v){
    return haxe.lang.Runtime.toInt(v);
}
}
public class PlayerData_new_521__Fun_16 : haxe.lang.Function{
public static PlayerData_new_521__Fun_16 __hx_current;
public PlayerData_new_521__Fun_16() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k1){
    return k1;
}
}
public class PlayerData_new_521__Fun_15 : haxe.lang.Function{
public static PlayerData_new_521__Fun_15 __hx_current;
public PlayerData_new_521__Fun_15() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
/// <summary>
/// Stringifies any value through Runtime.toString, matching PlayerData_Dispatch_521__Fun_15.
/// </summary>
public string Delegate(object v1){
    return haxe.lang.Runtime.toString(v1);
}
}
public class PlayerData_new_521__Fun_14 : haxe.lang.Function{
public static PlayerData_new_521__Fun_14 __hx_current;
public PlayerData_new_521__Fun_14() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k2){
    return k2;
}
}
public class PlayerData_new_521__Fun_13 : haxe.lang.Function{
public static PlayerData_new_521__Fun_13 __hx_current;
public PlayerData_new_521__Fun_13() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public FriendExchangeInfo Delegate(object v2){
    return new FriendExchangeInfo(v2);
}
}
public class PlayerData_new_521__Fun_12 : haxe.lang.Function{
public static PlayerData_new_521__Fun_12 __hx_current;
public PlayerData_new_521__Fun_12() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k3){
    return k3;
}
}
public class PlayerData_new_521__Fun_11 : haxe.lang.Function{
public static PlayerData_new_521__Fun_11 __hx_current;
public PlayerData_new_521__Fun_11() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
/// <summary>
/// Matches the Dispatch set's Fun_11. A non-array argument fails at the cast, and an empty array
/// gives an empty IncomingInfo array.
/// </summary>
public IncomingInfo[] Delegate(object v3){
    haxe.root.Array source = (haxe.root.Array) v3;
    IncomingInfo[] result = new IncomingInfo[source.length];
    // The loop runs backwards but writes index i from source index i, so element order is
    // unchanged.
    for (int i = result.Length - 1; i >= 0; i--){
        result[i] = new IncomingInfo(source.__get(i));
    }
    return result;
}
}
public class PlayerData_new_521__Fun_10 : haxe.lang.Function{
public static PlayerData_new_521__Fun_10 __hx_current;
public PlayerData_new_521__Fun_10() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k4){
    return k4;
}
}
public class PlayerData_new_521__Fun_9 : haxe.lang.Function{
public static PlayerData_new_521__Fun_9 __hx_current;
public PlayerData_new_521__Fun_9() : base(1, 1){
}
public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public int Delegate(object v4){
    return haxe.lang.Runtime.toInt(v4);
}
}
public class PlayerData_new_521__Fun_8 : haxe.lang.Function{
public static PlayerData_new_521__Fun_8 __hx_current;
public PlayerData_new_521__Fun_8() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k5){
    return k5;
}
}
public class PlayerData_new_521__Fun_7 : haxe.lang.Function{
public static PlayerData_new_521__Fun_7 __hx_current;
public PlayerData_new_521__Fun_7() : base(1, 1){
}
public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public int Delegate(object v5){
    return haxe.lang.Runtime.toInt(v5);
}
}
public class PlayerData_new_521__Fun_6 : haxe.lang.Function{
public static PlayerData_new_521__Fun_6 __hx_current;
public PlayerData_new_521__Fun_6() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k6){
    return k6;
}
}
public class PlayerData_new_521__Fun_5 : haxe.lang.Function{
public static PlayerData_new_521__Fun_5 __hx_current;
public PlayerData_new_521__Fun_5() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
/// <summary>
/// Builds a fresh PeriodCounterState per call, as its Dispatch counterpart does.
/// </summary>
public PeriodCounterState Delegate(object v6){
    return new PeriodCounterState(v6);
}
}
public class PlayerData_new_521__Fun_4 : haxe.lang.Function{
public static PlayerData_new_521__Fun_4 __hx_current;
public PlayerData_new_521__Fun_4() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k7){
    return k7;
}
}
public class PlayerData_new_521__Fun_3 : haxe.lang.Function{
public static PlayerData_new_521__Fun_3 __hx_current;
public PlayerData_new_521__Fun_3() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public RegionState Delegate(object v7){
    return new RegionState(v7);
}
}
public class PlayerData_new_521__Fun_2 : haxe.lang.Function{
public static PlayerData_new_521__Fun_2 __hx_current;
public PlayerData_new_521__Fun_2() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k8){
    return k8;
}
}
public class PlayerData_new_521__Fun_1 : haxe.lang.Function{
public static PlayerData_new_521__Fun_1 __hx_current;
public PlayerData_new_521__Fun_1() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public ServiceData Delegate(object v8){
    return new ServiceData(v8);
}
}
public class PlayerData_new_521__Fun_0 : haxe.lang.Function{
public static PlayerData_new_521__Fun_0 __hx_current;
public PlayerData_new_521__Fun_0() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    string key = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? haxe.lang.Runtime.toString((object) __fn_float1) : haxe.lang.Runtime.toString(__fn_dyn1);
    return this.Delegate(key);
}
public string Delegate(string k9){
    return k9;
}
}
/// <summary>
/// Last value converter of the new set; it builds a TutorialState from the argument.
/// </summary>
public class PlayerData_new_521__Fun : haxe.lang.Function{
public static PlayerData_new_521__Fun __hx_current;
public PlayerData_new_521__Fun() : base(1, 0){
}
public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
    object arg = (__fn_dyn1 == haxe.lang.Runtime.undefined) ? (object) __fn_float1 : __fn_dyn1;
    return this.Delegate(arg);
}
public TutorialState Delegate(object v9){
    return new TutorialState(v9);
}
}
/// <summary>
/// Holds the last command id and time read from a dynamic object. It implements IDispatcher, so
/// path-based updates can change these values and notify listeners.
/// </summary>
public class PlayerData_options : elravan.clientapi.IDispatcher{
/// <summary>
/// Backing value for lastCommandId. Only the constructor and Dispatch write it.
/// </summary>
protected int _lastCommandId;
/// <summary>
/// Backing value for lastCommandTime. Only the constructor and Dispatch write it.
/// </summary>
protected double _lastCommandTime;

		//Haxe dynamic (and abstract) fields do not contain property getters/setters
		//or events. So we have to emulate them manually. Unfortunately .NET
		//does not have forward declarations, so we have to use a switch here with 
		//a large number of hardcoded field names.

        //The dispatch method takes the path to the field as a stack of field names
        //and the value to dispatch.
public PlayerData_options(object value){
    // getField_f yields a double, so the explicit int cast truncates toward zero; for example,
    // 12.9 becomes 12 and -3.7 becomes -3.
    this._lastCommandId = (int) haxe.lang.Runtime.getField_f(value, "lastCommandId", 1256043728, true);
    // Stored as the double returned, with no conversion.
    this._lastCommandTime = haxe.lang.Runtime.getField_f(value, "lastCommandTime", 211422274, true);
}
/// <summary>
/// Raised only by Dispatch, after the new value is stored. The values set in the constructor raise
/// no event.
/// </summary>
public event System.Action<double> lastCommandTimeChanged;
public event System.Action<int> lastCommandIdChanged;
/// <summary>
/// Read-only to callers. The value changes only through Dispatch.
/// </summary>
public double lastCommandTime { get { return this._get_lastCommandTime(); } }
public int lastCommandId { get { return this._get_lastCommandId(); } }
protected int _get_lastCommandId() {
    return this._lastCommandId;
}
protected double _get_lastCommandTime() {
    return this._lastCommandTime;
}



/// <summary>
/// Consumes the top name from path. For a known name, it stores the value and returns true. For an
/// unknown name, it puts the name back and returns false, leaving the stack as the caller passed
/// it.
/// </summary>
public virtual bool Dispatch(global::System.Collections.Generic.Stack<global::System.String> path, object value) {
    // An empty stack makes Pop throw InvalidOperationException before any field is touched.
    string fieldName = path.Pop();
    // Despite its name, this is true when more names remain under the popped one, meaning the path
    // reaches into a sub-field. Both fields here are plain numbers, so that case throws below.
    bool last = path.Count > 0;
    
    switch(fieldName) {
        case @"lastCommandId": 
            if (!last){
                // For example, a path holding only lastCommandId with value 7 stores 7, raises
                // lastCommandIdChanged with 7 and returns true.
                this._lastCommandId = global::haxe.lang.Runtime.toInt(value);
                // The event fires after the store, so a handler reading lastCommandId sees the new
                // value.
                if(this.lastCommandIdChanged != null) { this.lastCommandIdChanged(this._lastCommandId); }
        
            } else {
                // The popped name is not pushed back before this throw, so the caller's stack is
                // left one name shorter.
                throw new System.Exception("Invalid change dispatch: lastCommandId");
            }
            break;

        case @"lastCommandTime": 
            if (!last){
                this._lastCommandTime = global::haxe.lang.Runtime.toDouble(value);
                if(this.lastCommandTimeChanged != null) { this.lastCommandTimeChanged(this._lastCommandTime); }
        
            } else {
                // As with lastCommandId, the name stays popped when this exception leaves the
                // method.
                throw new System.Exception("Invalid change dispatch: lastCommandTime");
            }
            break;
        
        default: {
            // Undoes the earlier Pop, so the stack matches what the caller passed in when false is
            // returned.
            path.Push(fieldName);
			return false;
        }
    }
    
    // Reached only after one of the two known fields was stored and its event raised.
    return true;
}

}
}
