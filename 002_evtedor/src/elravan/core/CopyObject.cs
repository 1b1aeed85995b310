/*
 * Deep-copies a dynamic data tree made of strings, booleans, numbers, arrays and field-bearing
 * objects. copyObjectDynamic recurses through arrays and objects and builds new containers at
 * every level, while leaf values are returned as they are. Context.getPatchedDefs relies on this
 * to patch a copy without touching the source.
 */
#pragma warning disable 109


namespace elravan.core {
	public sealed class CopyObject {
		
		public CopyObject() {
		}
		
		
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public static object copyObjectDynamic(object value) {
			unchecked {
				#line 19 "haxe/elravan/core/CopyObject.hx"
				// Null is rejected at any depth. A single null field or array element anywhere in
				// the tree makes the whole copy throw.
				if (( value == default(object) )) {
					#line 20 "haxe/elravan/core/CopyObject.hx"
					throw global::haxe.lang.HaxeException.wrap("Нельзя копировать null");
				}
				#line 23 "haxe/elravan/core/CopyObject.hx"
				if (( ( ( value is bool ) || ( value is string ) ) )) {
					#line 24 "haxe/elravan/core/CopyObject.hx"
					return value;
				}
				#line 26 "haxe/elravan/core/CopyObject.hx"
				// Numbers are returned as the same boxed value; NaN throws instead of being
				// copied.
				if (( ( ( value is double ) || ( value is int ) || ( value is uint ) ) )) {
					#line 27 "haxe/elravan/core/CopyObject.hx"
					bool _g = false;
					#line 27 "haxe/elravan/core/CopyObject.hx"
					double d = global::haxe.lang.Runtime.toDouble(value);
					#line 27 "haxe/elravan/core/CopyObject.hx"
					_g = global::System.Double.IsNaN(d);
					#line 27 "haxe/elravan/core/CopyObject.hx"
					if (_g) {
						#line 28 "haxe/elravan/core/CopyObject.hx"
						throw global::haxe.lang.HaxeException.wrap("Нельзя копировать NaN");
					}
					#line 30 "haxe/elravan/core/CopyObject.hx"
					return value;
				}
				#line 32 "haxe/elravan/core/CopyObject.hx"
				// Arrays become a new Array<object> of the same length, with each element copied
				// recursively.
				if (( value is global::haxe.root.Array )) {
					#line 33 "haxe/elravan/core/CopyObject.hx"
					global::haxe.root.Array array = ((global::haxe.root.Array) (value) );
					#line 34 "haxe/elravan/core/CopyObject.hx"
					global::haxe.root.Array copy = new global::haxe.root.Array<object>(new object[array.length]);
					#line 35 "haxe/elravan/core/CopyObject.hx"
					{
						#line 35 "haxe/elravan/core/CopyObject.hx"
						int _g1 = 0;
						#line 35 "haxe/elravan/core/CopyObject.hx"
						int _g2 = array.length;
						#line 35 "haxe/elravan/core/CopyObject.hx"
						while (( _g1 < _g2 )) {
							#line 35 "haxe/elravan/core/CopyObject.hx"
							int i = _g1++;
							#line 36 "haxe/elravan/core/CopyObject.hx"
							copy[i] = global::elravan.core.CopyObject.copyObjectDynamic(array[i]);
						}
					}
					#line 38 "haxe/elravan/core/CopyObject.hx"
					return copy;
				}
				#line 40 "haxe/elravan/core/CopyObject.hx"
				// Anything else is treated as an object: each field listed by Reflect.fields is
				// copied into a new DynamicObject. Example: {a:[1,{b:'x'}]} yields a new outer
				// object, a new array and a new inner object, while 1 and 'x' are reused as they
				// are.
				object result = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
				#line 41 "haxe/elravan/core/CopyObject.hx"
				{
					#line 41 "haxe/elravan/core/CopyObject.hx"
					int _g = 0;
					#line 41 "haxe/elravan/core/CopyObject.hx"
					global::haxe.root.Array _g1 = global::haxe.root.Reflect.fields(value);
					#line 41 "haxe/elravan/core/CopyObject.hx"
					while (( _g < _g1.length )) {
						#line 41 "haxe/elravan/core/CopyObject.hx"
						string _g2 = global::haxe.lang.Runtime.toString(_g1[_g]);
						#line 41 "haxe/elravan/core/CopyObject.hx"
						++_g;
						#line 41 "haxe/elravan/core/CopyObject.hx"
						string propertyName = ((string) (_g2) );
						#line 42 "haxe/elravan/core/CopyObject.hx"
						global::haxe.root.Reflect.setField(result, ((string) (propertyName) ), ((object) (global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.field(value, ((string) (propertyName) )))) ));
					}
				}
				#line 44 "haxe/elravan/core/CopyObject.hx"
				return result;
			}
			#line default
		}
	}
}


#pragma warning restore 109
