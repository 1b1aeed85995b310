/*
 * Holds the shared evtedor.Context and exposes it to the Haxe runtime. SessionModule reads defs
 * commonVariables through this module's context when it computes the next daily bonus time. The
 * class has no methods of its own, only constructors, the context field and reflection hooks.
 * Those hooks read or write context by its field hash and pass every other field to the base
 * class.
 */
namespace evtedor.modules {
	public class TimeZoneModule : haxe.lang.HxObject {
		
		/// <summary>
		/// Runtime path that skips the constructor body, so context stays null until it is set.
		/// </summary>
		public   TimeZoneModule(haxe.lang.EmptyObject empty) {
		}
		
		
		public   TimeZoneModule(evtedor.Context context) {
			global::evtedor.modules.TimeZoneModule.__hx_ctor_evtedor_modules_TimeZoneModule(this, context);
		}
		
		
		public static   void __hx_ctor_evtedor_modules_TimeZoneModule(evtedor.modules.TimeZoneModule __temp_me58, evtedor.Context context) {
			__temp_me58.context = context;
		}
		
		
		public static new object __hx_createEmpty() {
			return new global::evtedor.modules.TimeZoneModule(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		public static new object __hx_create(global::haxe.root.Array arr) {
			return new global::evtedor.modules.TimeZoneModule(((global::evtedor.Context) (arr.__get(0)) ));
		}
		
		
		public   evtedor.Context context;
		
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 427267567:
				{
					this.context = ((evtedor.Context) (value) );
					return ((object) (value) );
				}
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 427267567:
				{
					return ((object) (this.context) );
				}
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
