/*
 * Keeps a root data object and reads values from it by path, one field name per step. The
 * constructor puts an empty object in place through the virtual setData, so a subclass override of
 * setData takes part in construction. _get then walks the tree and gives null as soon as a step is
 * missing. The reflection members expose data and the two methods by field hash.
 */
#pragma warning disable 109


namespace elravan.core {
	public class ReadStorage : global::haxe.lang.HxObject {
		
		public ReadStorage(global::haxe.lang.EmptyObject empty) {
		}
		
		public ReadStorage() {
			unchecked {
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
				global::elravan.core.ReadStorage.__hx_ctor_elravan_core_ReadStorage(this);
			}
			#line default
		}
		
		
		/// <summary>
		/// setData is virtual, so a subclass override runs here with the empty object.
		/// </summary>
		public static void __hx_ctor_elravan_core_ReadStorage(global::elravan.core.ReadStorage __temp_me33) {
			unchecked {
				#line 215 "haxe/elravan/core/ReadWriteStorage.hx"
				__temp_me33.setData(new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}));
			}
			#line default
		}
		
		
		public static object __hx_createEmpty() {
			unchecked {
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
				return new global::elravan.core.ReadStorage(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
			}
			#line default
		}
		
		
		public static object __hx_create(global::haxe.root.Array arr) {
			unchecked {
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
				return new global::elravan.core.ReadStorage();
			}
			#line default
		}
		
		
		/// <summary>
		/// Root of the tree; setData or a reflective write can replace it as a whole.
		/// </summary>
		public object data;
		
		/// <summary>
		/// Stores the reference as given, so whoever also holds that object sees changes later made
		/// through this storage.
		/// </summary>
		public virtual void setData(object data) {
			unchecked {
				#line 218 "haxe/elravan/core/ReadWriteStorage.hx"
				this.data = data;
			}
			#line default
		}
		
		
		/// <summary>
		/// Walks path from data, reading one field per part. At the first missing step it stops and
		/// returns null, and an empty path returns data itself. Example: data {self:{options:{}}}
		/// with path self, options, lastCommandId reads self, then options, then finds no
		/// lastCommandId and returns null.
		/// </summary>
		public virtual object _get(global::haxe.root.Array path) {
			unchecked {
				#line 221 "haxe/elravan/core/ReadWriteStorage.hx"
				object result = this.data;
				#line 222 "haxe/elravan/core/ReadWriteStorage.hx"
				{
					#line 222 "haxe/elravan/core/ReadWriteStorage.hx"
					int _g = 0;
					#line 222 "haxe/elravan/core/ReadWriteStorage.hx"
					while (( _g < path.length )) {
						#line 222 "haxe/elravan/core/ReadWriteStorage.hx"
						string p = global::haxe.lang.Runtime.toString(path[_g]);
						#line 222 "haxe/elravan/core/ReadWriteStorage.hx"
						++_g;
						#line 223 "haxe/elravan/core/ReadWriteStorage.hx"
						result = global::haxe.root.Reflect.field(result, ((string) (p) ));
						#line 224 "haxe/elravan/core/ReadWriteStorage.hx"
						if (( result == default(object) )) {
							#line 225 "haxe/elravan/core/ReadWriteStorage.hx"
							break;
						}
					}
				}
				#line 228 "haxe/elravan/core/ReadWriteStorage.hx"
				return result;
			}
			#line default
		}
		
		
		/// <summary>
		/// A numeric reflective write to data stores the number boxed, replacing the whole tree
		/// with a plain number.
		/// </summary>
		public override double __hx_setField_f(string @field, int hash, double value, bool handleProperties) {
			unchecked {
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
				switch (hash) {
					case 1113806378:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						this.data = ((object) (((double) (value) )) );
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return value;
					}
					
					
					default:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return base.__hx_setField_f(@field, hash, value, handleProperties);
					}
					
				}
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
		}
		
		
		/// <summary>
		/// Reflective writes of data replace the root; other names go to the base class.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			unchecked {
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
				switch (hash) {
					case 1113806378:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						this.data = ((object) (value) );
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return value;
					}
					
					
					default:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return base.__hx_setField(@field, hash, value, handleProperties);
					}
					
				}
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
		}
		
		
		/// <summary>
		/// Reflective reads return closures for _get and setData and the current root for data, and
		/// pass the rest to the base class.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			unchecked {
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
				switch (hash) {
					case 1058653591:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("_get") ), 1058653591)) );
					}
					
					
					case 132617964:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((global::haxe.lang.Function) (new global::haxe.lang.Closure(((object) (this) ), ((string) ("setData") ), 132617964)) );
					}
					
					
					case 1113806378:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((object) (this.data) );
					}
					
					
					default:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
					}
					
				}
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
		}
		
		
		public override double __hx_getField_f(string @field, int hash, bool throwErrors, bool handleProperties) {
			unchecked {
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
				switch (hash) {
					case 1113806378:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return ((double) (global::haxe.lang.Runtime.toDouble(this.data)) );
					}
					
					
					default:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return base.__hx_getField_f(@field, hash, throwErrors, handleProperties);
					}
					
				}
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
		}
		
		
		/// <summary>
		/// Reflective calls take the path or the new data from dynargs[0]; setData ends with a null
		/// result.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			unchecked {
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
				switch (hash) {
					case 1058653591:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return this._get(((global::haxe.root.Array) (dynargs[0]) ));
					}
					
					
					case 132617964:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						this.setData(((object) (dynargs[0]) ));
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						break;
					}
					
					
					default:
					{
						#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
						return base.__hx_invokeField(@field, hash, dynargs);
					}
					
				}
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
			return default(object);
		}
		
		
		/// <summary>
		/// Lists data for reflection, then the base class's fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array<object> baseArr) {
			unchecked {
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
				baseArr.push("data");
				{
					#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
					base.__hx_getFields(baseArr);
				}
				#line 214 "haxe/elravan/core/ReadWriteStorage.hx"
			}
			#line default
		}
	}
}


#pragma warning restore 109
