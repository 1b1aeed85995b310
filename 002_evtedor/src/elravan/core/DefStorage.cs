/*
 * Read-only storage for definition data: a ReadStorage with nothing added, so data is only
 * replaced as a whole through setData and read through _get. Context keeps one and fills it from
 * init or setDefs.
 */
#pragma warning disable 109


namespace elravan.core {
	public sealed class DefStorage : global::elravan.core.ReadStorage {
		
		public DefStorage(global::haxe.lang.EmptyObject empty) : base(global::haxe.lang.EmptyObject.EMPTY) {
		}
		
		public DefStorage() : base(global::haxe.lang.EmptyObject.EMPTY) {
			unchecked {
				#line 223 "haxe/elravan/core/ReadWriteStorage.hx"
				global::elravan.core.DefStorage.__hx_ctor_elravan_core_DefStorage(this);
			}
			#line default
		}
		
		
		/// <summary>
		/// Running the ReadStorage constructor starts data as an empty object, so _get returns null
		/// for every non-empty path until defs are loaded.
		/// </summary>
		public static void __hx_ctor_elravan_core_DefStorage(global::elravan.core.DefStorage __temp_me36) {
			unchecked {
				#line 223 "haxe/elravan/core/ReadWriteStorage.hx"
				global::elravan.core.ReadStorage.__hx_ctor_elravan_core_ReadStorage(__temp_me36);
			}
			#line default
		}
		
		
		public static object __hx_createEmpty() {
			unchecked {
				#line 223 "haxe/elravan/core/ReadWriteStorage.hx"
				return new global::elravan.core.DefStorage(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
			}
			#line default
		}
		
		
		public static object __hx_create(global::haxe.root.Array arr) {
			unchecked {
				#line 223 "haxe/elravan/core/ReadWriteStorage.hx"
				return new global::elravan.core.DefStorage();
			}
			#line default
		}
	}
}


#pragma warning restore 109
