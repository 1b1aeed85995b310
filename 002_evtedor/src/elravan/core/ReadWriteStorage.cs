/*
 * Writes and deletes values inside the inherited data object, where each target is reached by a
 * path of keys. _set and _delete both walk the path from that root one key at a time. When a
 * middle key is missing they create an empty object there and report it as a set change with a
 * null old value. At the last key they store or remove the value and report it through
 * addSetChange or addDeleteChange, which do nothing here so that a subclass can record changes.
 * The hash switches route dynamic field access and calls to these four methods.
 */
using System;
using haxe.lang;
using haxe.root;

namespace elravan.core {
		public class ReadWriteStorage : global::elravan.core.ReadStorage {
		
		/// <summary>
		/// Passes the empty marker to the base and does nothing else; __hx_createEmpty uses it to
		/// build an instance without running the ReadStorage constructor logic.
		/// </summary>
		public ReadWriteStorage(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		
		public ReadWriteStorage() : base(global::haxe.lang.EmptyObject.EMPTY) {
			global::elravan.core.ReadWriteStorage.__hx_ctor_elravan_core_ReadWriteStorage(this);
		}
		
		
		/// <summary>
		/// Adds no state of its own, so construction is just the ReadStorage constructor logic.
		/// </summary>
		public static void __hx_ctor_elravan_core_ReadWriteStorage(global::elravan.core.ReadWriteStorage me) {
			global::elravan.core.ReadStorage.__hx_ctor_elravan_core_ReadStorage(me);
		}
		
		
		public static new object __hx_createEmpty() {
			return new global::elravan.core.ReadWriteStorage(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		public static new object __hx_create(global::haxe.root.Array arr) {
			return new global::elravan.core.ReadWriteStorage();
		}
		
		
		/// <summary>
		/// Hook called once per written or created key, with the full path to it, the new value and
		/// the value it replaced (null for a created middle object); empty here.
		/// </summary>
		public virtual void addSetChange(global::haxe.root.Array path, object newValue, object oldValue) {
		}
		
		
		/// <summary>
		/// Hook called after _delete removes the last key, with the removed value; empty here.
		/// </summary>
		public virtual void addDeleteChange(global::haxe.root.Array path, object oldValue) {
		}
		
		
		/// <summary>
		/// Example: path ["a","b"] on an empty root creates {} under "a" and reports (["a"], {},
		/// null), then sets a.b and reports (["a","b"], value, old). An empty path gives lastIndex
		/// -1, so the loop never runs and nothing changes.
		/// </summary>
		public virtual void _set(global::haxe.root.Array path, object value) {
			global::elravan.core.ReadWriteStorage self = this;
			object parent = this.data;
			int lastIndex = (path.length - 1);
			int index = 0;
			int length = path.length;
			while (( index < length )) {
				int i = index++;
				// Each path element is turned into a string, so a number in the path addresses the
				// field with that text as its name.
				string key = global::haxe.lang.Runtime.toString(path.__get(i));
				if (( i == lastIndex )) {
					object oldValue = parent;
					object oldValue1 = global::haxe.root.Reflect.field(oldValue, key);
					// copyObjectDynamic is called once for the stored value and again for the
					// value passed to addSetChange.
					global::haxe.root.Reflect.setField(oldValue, key, global::elravan.core.CopyObject.copyObjectDynamic(value));
					self.addSetChange(path, global::elravan.core.CopyObject.copyObjectDynamic(value), oldValue1);
				}
				else {
					object current = global::haxe.root.Reflect.field(parent, key);
					// Only a null field is replaced, so an existing non-null value of any kind
					// becomes the next parent.
					if (( current == null )) {
						current = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						global::haxe.root.Reflect.setField(parent, key, current);
						// The reported value is a second empty object, not the one just inserted
						// into the tree.
						this.addSetChange(path.slice(0, ( i + 1 )), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}), null);
					}
					
					parent = current;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Walks the path the same way as _set, so missing middle keys are created and reported as
		/// set changes even on a delete; an empty path does nothing.
		/// </summary>
		public virtual void _delete(global::haxe.root.Array path) {
			global::elravan.core.ReadWriteStorage self = this;
			object parent = this.data;
			int lastIndex = (path.length - 1);
			int index = 0;
			int length = path.length;
			while (( index < length )) {
				int i = index++;
				string key = global::haxe.lang.Runtime.toString(path.__get(i));
				if (( i == lastIndex )) {
					object oldValue = parent;
					object oldValue1 = global::haxe.root.Reflect.field(oldValue, key);
					global::haxe.root.Reflect.deleteField(oldValue, key);
					self.addDeleteChange(path, oldValue1);
				}
				else {
					object current = global::haxe.root.Reflect.field(parent, key);
					if (( current == null )) {
						current = new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{});
						global::haxe.root.Reflect.setField(parent, key, current);
						this.addSetChange(path.slice(0, ( i + 1 )), new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{}), null);
					}
					
					parent = current;
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Returns a bound closure for each of the four methods by name hash; any other hash goes
		/// to ReadStorage.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1498403274:
				{
					return new global::haxe.lang.Closure(this, "_delete", 1498403274);
				}
				
				
				case 1059250339:
				{
					return new global::haxe.lang.Closure(this, "_set", 1059250339);
				}
				
				
				case 609887164:
				{
					return new global::haxe.lang.Closure(this, "addDeleteChange", 609887164);
				}
				
				
				case 376318033:
				{
					return new global::haxe.lang.Closure(this, "addSetChange", 376318033);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Unpacks arguments from dynargs by position; these methods return nothing, so matched
		/// cases return null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1498403274:
				{
					this._delete(((global::haxe.root.Array) (dynargs.__get(0)) ));
					break;
				}
				
				
				case 1059250339:
				{
					this._set(((global::haxe.root.Array) (dynargs.__get(0)) ), ((object) (dynargs.__get(1)) ));
					break;
				}
				
				
				case 609887164:
				{
					this.addDeleteChange(((global::haxe.root.Array) (dynargs.__get(0)) ), ((object) (dynargs.__get(1)) ));
					break;
				}
				
				
				case 376318033:
				{
					this.addSetChange(((global::haxe.root.Array) (dynargs.__get(0)) ), ((object) (dynargs.__get(1)) ), ((object) (dynargs.__get(2)) ));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
	}
}
