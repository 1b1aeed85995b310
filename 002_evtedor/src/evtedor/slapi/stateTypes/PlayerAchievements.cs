/*
 * Defines one-argument function objects, built on haxe.lang.Function, that turn loosely typed
 * runtime values into typed ones. The even-numbered classes yield a string, Fun_9 yields an
 * AchievementState, Fun_7 and Fun_5 yield an int array, and Fun_3, Fun_1 and the unnumbered Fun
 * yield an int. The Dispatch_521 and new_521 families repeat the same shapes, number for number,
 * from Fun_3 through Fun_10. Every invoke override first picks its real argument: when the object
 * argument is Runtime.undefined, the value travelled in the double argument and that number is
 * boxed and used instead. None of the classes adds instance fields, so one instance can serve any
 * number of calls.
 */
namespace evtedor.slapi.stateTypes {
	/// <summary>
	/// Turns its argument into a string. The constructor passes 1 and 0 to the base, and this class
	/// overrides the object-returning invoke. Classes that pass 1 and 1 override the
	/// double-returning one instead.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_10 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_10() : base(1, 0) {
		}
		
		
		/// <summary>
		/// A value that arrived as a double is boxed and then stringified. A call carrying 7.0 that
		/// way therefore becomes whatever text Runtime.toString gives for a boxed 7.0, not the
		/// undefined marker.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		/// <summary>
		/// All conversion already happened in the invoke override, so whatever Runtime.toString
		/// produced passes through unchanged.
		/// </summary>
		public  string Delegate(  string k) {
			return k;
		}
		
		
		/// <summary>
		/// Static field of this class's own type; it starts out null.
		/// </summary>
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_10 __hx_current;
		
	}
	
	
	/// <summary>
	/// Wraps any argument, numeric ones included, in a new AchievementState, so each call yields a
	/// fresh object.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_9 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_9() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Unlike the string converters, a number from the double slot stays a boxed object
			// here, so AchievementState receives the raw value.
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		public  global::evtedor.slapi.stateTypes.AchievementState Delegate(  object v) {
			// How the value is read, and what happens on null or a number, is up to the
			// AchievementState constructor.
			return new global::evtedor.slapi.stateTypes.AchievementState(v);
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_9 __hx_current;
		
	}
	
	
	/// <summary>
	/// Same string conversion as Fun_10: boxed numbers and other objects both go through
	/// Runtime.toString.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_8 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_8() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public  string Delegate(  string k1) {
			return k1;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_8 __hx_current;
		
	}
	
	
	/// <summary>
	/// Copies a haxe.root.Array into a new int[] of the same length.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_7 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_7() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		/// <summary>
		/// The argument must be a haxe.root.Array. Any other object, including a number boxed by
		/// the undefined path, makes the cast throw InvalidCastException, and null makes the length
		/// read throw NullReferenceException.
		/// </summary>
		public  int[] Delegate(  object v1) {
			global::haxe.root.Array a = ((global::haxe.root.Array) (v1) );
			int len = a.length;
			int[] r = new int[len];
			// Post-decrement walks the indices downward. For length 3 the test sees 3, 2 and 1 and
			// fills r[2], r[1] and r[0], then sees 0 and stops. An empty Array returns an empty
			// int[] without entering the loop.
			while (((len)-- > 0)) {
				// Each element is converted by Runtime.toInt, not cast, and written to the new
				// array, so the result shares no storage with the source Array.
				r[len] = global::haxe.lang.Runtime.toInt(a.__get(len));
			}
			
			return r;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_7 __hx_current;
		
	}
	
	
	/// <summary>
	/// String converter identical to Fun_10 and Fun_8.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_6 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_6() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public  string Delegate(  string k2) {
			return k2;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_6 __hx_current;
		
	}
	
	
	/// <summary>
	/// Same Array-to-int[] copy as Fun_7, with the same cast and null preconditions.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_5 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_5() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		public  int[] Delegate(  object v2) {
			global::haxe.root.Array a = ((global::haxe.root.Array) (v2) );
			int len = a.length;
			int[] r = new int[len];
			// Fills from the last index to index 0, exactly as in Fun_7.
			while (((len)-- > 0)) {
				r[len] = global::haxe.lang.Runtime.toInt(a.__get(len));
			}
			
			return r;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_5 __hx_current;
		
	}
	
	
	/// <summary>
	/// String converter identical to the other even-numbered classes.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_4 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_4() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public  string Delegate(  string k3) {
			return k3;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_4 __hx_current;
		
	}
	
	
	/// <summary>
	/// Converts its argument to an int. Because the base receives 1 and 1, callers reach it through
	/// the double-returning invoke and get the result without boxing.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_3 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_3() : base(1, 1) {
		}
		
		
		/// <summary>
		/// The int from Delegate is widened to the double return type, so 5 comes back as 5.0.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		public  int Delegate(  object v3) {
			// Both routes, the boxed double and the original object, end in the same Runtime.toInt
			// conversion.
			return global::haxe.lang.Runtime.toInt(v3);
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_3 __hx_current;
		
	}
	
	
	/// <summary>
	/// String converter; same behaviour as Fun_0 and Fun_4.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_2 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_2() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public  string Delegate(  string k4) {
			return k4;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_2 __hx_current;
		
	}
	
	
	/// <summary>
	/// Int converter identical to Fun_3, reached through the double-returning invoke.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_1 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_1() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		/// <summary>
		/// The conversion rules are those of Runtime.toInt, so this behaves exactly like Fun_3 and
		/// Fun on the same input.
		/// </summary>
		public  int Delegate(  object v4) {
			return global::haxe.lang.Runtime.toInt(v4);
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_1 __hx_current;
		
	}
	
	
	/// <summary>
	/// String converter; the last of the even-numbered set in the Dispatch_521 family.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun_0 : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun_0() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public  string Delegate(  string k5) {
			return k5;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun_0 __hx_current;
		
	}
	
	
	/// <summary>
	/// Int converter identical to Fun_1 and Fun_3, even though its name carries no number.
	/// </summary>
	public class PlayerAchievements_Dispatch_521__Fun : global::haxe.lang.Function {
		
		public PlayerAchievements_Dispatch_521__Fun() : base(1, 1) {
		}
		
		
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			// A value that arrives as a double is boxed before toInt and then widened back to
			// double on return.
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		public  int Delegate(  object v5) {
			return global::haxe.lang.Runtime.toInt(v5);
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_Dispatch_521__Fun __hx_current;
		
	}
	
	
	/// <summary>
	/// The new_521 family starts here and mirrors the Dispatch_521 class with the same number. This
	/// one is a string converter like the Dispatch_521 Fun_10.
	/// </summary>
	public class PlayerAchievements_new_521__Fun_10 : global::haxe.lang.Function {
		
		public PlayerAchievements_new_521__Fun_10() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public  string Delegate(  string k) {
			return k;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_10 __hx_current;
		
	}
	
	
	/// <summary>
	/// Builds an AchievementState per call, exactly as the Dispatch_521 Fun_9 does.
	/// </summary>
	public class PlayerAchievements_new_521__Fun_9 : global::haxe.lang.Function {
		
		public PlayerAchievements_new_521__Fun_9() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Numbers from the double slot reach AchievementState as boxed objects, not as text.
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		public  global::evtedor.slapi.stateTypes.AchievementState Delegate(  object v) {
			return new global::evtedor.slapi.stateTypes.AchievementState(v);
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_9 __hx_current;
		
	}
	
	
	/// <summary>
	/// String converter matching the Dispatch_521 Fun_8.
	/// </summary>
	public class PlayerAchievements_new_521__Fun_8 : global::haxe.lang.Function {
		
		public PlayerAchievements_new_521__Fun_8() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public  string Delegate(  string k1) {
			return k1;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_8 __hx_current;
		
	}
	
	
	/// <summary>
	/// Array-to-int[] copy matching the Dispatch_521 Fun_7. It needs a haxe.root.Array and throws
	/// on null or on other types.
	/// </summary>
	public class PlayerAchievements_new_521__Fun_7 : global::haxe.lang.Function {
		
		public PlayerAchievements_new_521__Fun_7() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		public  int[] Delegate(  object v1) {
			global::haxe.root.Array a = ((global::haxe.root.Array) (v1) );
			int len = a.length;
			int[] r = new int[len];
			// Walks indices downward, so a two-element Array fills r[1] and then r[0].
			while (((len)-- > 0)) {
				r[len] = global::haxe.lang.Runtime.toInt(a.__get(len));
			}
			
			return r;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_7 __hx_current;
		
	}
	
	
	/// <summary>
	/// String converter matching the Dispatch_521 Fun_6.
	/// </summary>
	public class PlayerAchievements_new_521__Fun_6 : global::haxe.lang.Function {
		
		public PlayerAchievements_new_521__Fun_6() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public  string Delegate(  string k2) {
			return k2;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_6 __hx_current;
		
	}
	
	
	/// <summary>
	/// Array-to-int[] copy matching the Dispatch_521 Fun_5, with the same cast and null
	/// preconditions.
	/// </summary>
	public class PlayerAchievements_new_521__Fun_5 : global::haxe.lang.Function {
		
		public PlayerAchievements_new_521__Fun_5() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		public  int[] Delegate(  object v2) {
			global::haxe.root.Array a = ((global::haxe.root.Array) (v2) );
			int len = a.length;
			int[] r = new int[len];
			// The loop body never runs for an empty Array, so an empty int[] is returned.
			while (((len)-- > 0)) {
				r[len] = global::haxe.lang.Runtime.toInt(a.__get(len));
			}
			
			return r;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_5 __hx_current;
		
	}
	
	
	/// <summary>
	/// String converter matching the Dispatch_521 Fun_4.
	/// </summary>
	public class PlayerAchievements_new_521__Fun_4 : global::haxe.lang.Function {
		
		public PlayerAchievements_new_521__Fun_4() : base(1, 0) {
		}
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? haxe.lang.Runtime.toString(((object) (__fn_float1) )) : haxe.lang.Runtime.toString(__fn_dyn1));
		}
		
		
		public  string Delegate(  string k3) {
			return k3;
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_4 __hx_current;
		
	}
	
	
	/// <summary>
	/// Int converter matching the Dispatch_521 Fun_3. It is the last class here, so the new_521
	/// family has no counterparts to Fun_2, Fun_1, Fun_0 or Fun.
	/// </summary>
	public class PlayerAchievements_new_521__Fun_3 : global::haxe.lang.Function {
		
		public PlayerAchievements_new_521__Fun_3() : base(1, 1) {
		}
		
		
		/// <summary>
		/// Boxes a double-slot value, converts it with Runtime.toInt, and returns the int widened
		/// to double.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1) {
			return this.Delegate(__fn_dyn1 == haxe.lang.Runtime.undefined ? ((object) (__fn_float1) ) : __fn_dyn1);
		}
		
		
		public  int Delegate(  object v3) {
			return global::haxe.lang.Runtime.toInt(v3);
		}
		
		
		public static global::evtedor.slapi.stateTypes.PlayerAchievements_new_521__Fun_3 __hx_current;
		
	}
	
	
} // end namespace evtedor.slapi.stateTypes
