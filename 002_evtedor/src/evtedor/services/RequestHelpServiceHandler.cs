/*
 * Turns a stored help-request service result into an incoming RequestHelp entry. storeResult saves
 * the result under self.services by its id. useResult reads it back, checks that the payload is a
 * requestHelp, and pushes an entry built from its missionQueueId and userId into the incomings
 * pool. Both steps go through the shared Context, so storeResult for an id must precede useResult
 * for it.
 */
namespace evtedor.services {
	using elravan.core;
	using haxe.lang;
	public class RequestHelpServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, elravan.core.IServiceHandler, evtedor.services.IEvtedorServiceHandler {
		
		
		/// <summary>
		/// Leaves context null; __hx_createEmpty uses it, so context must be assigned before either
		/// service method runs.
		/// </summary>
		public RequestHelpServiceHandler(haxe.lang.EmptyObject empty){
		}
		
		
		public RequestHelpServiceHandler(evtedor.Context context){
			evtedor.services.RequestHelpServiceHandler.__hx_ctor_evtedor_services_RequestHelpServiceHandler(this, context);
		}
		
		
		public static   void __hx_ctor_evtedor_services_RequestHelpServiceHandler(evtedor.services.RequestHelpServiceHandler __temp_me67, evtedor.Context context){
			__temp_me67.context = context;
		}
		
		
		public static new object __hx_createEmpty(){
			return new evtedor.services.RequestHelpServiceHandler(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		public static new object __hx_create(haxe.root.Array arr){
			// Element 0 of the argument array must be a Context, or the cast throws.
			return new evtedor.services.RequestHelpServiceHandler(((evtedor.Context) (arr[0]) ));
		}
		
		
		public  evtedor.Context context;
		
		
		/// <summary>
		/// Stores id and type as strings and wraps data in a one-field object at
		/// self.services.&lt;id&gt;. useResult reads that single field's name to check the payload
		/// kind.
		/// </summary>
		public virtual  void storeResult(object result){
			haxe.root.Array<object> arr = new haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object __temp_arrobj62 = ((object) (new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), new global::haxe.lang.DynamicObject(new int[]{1584173488}, new object[]{global::haxe.lang.Runtime.getField(result, "data", 1113806378, true)}, new int[0], new double[]{}), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}, new int[0], new double[]{})) );
			((global::evtedor.Context) (this.context) ).storage._set(((haxe.root.Array<object>) (arr) ), ((object) (__temp_arrobj62) ));
		}
		
		
		/// <summary>
		/// Throws before anything is written when the entry is missing or the payload kind is not
		/// requestHelp. maxIncomingHelpRequests is read as a double and truncated to int by the
		/// cast, so 5.0 gives 5.
		/// </summary>
		public virtual  void useResult(string id, double time){
			object serviceResult = ((global::evtedor.Context) (this.context) ).storage._get(new haxe.root.Array<object>(new object[]{"self", "services", id}));
			object __temp_serviceResult63 = default(object);
			if (( serviceResult != null )) {
				__temp_serviceResult63 = serviceResult;
			}
			else {
				throw haxe.lang.HaxeException.wrap(((string) ("Value is null! (at src/evtedor/services/RequestHelpServiceHandler.hx:19: characters 15-60)") ));
			}
			
			object requestHelpData = __temp_serviceResult63;
			object requestHelpPayload = default(object);
			string __temp_expr66 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(requestHelpData, "data", 1113806378, true))[0]);
			switch (__temp_expr66) {
				// Only the requestHelp kind is accepted; any other first field name throws with
				// the id in the message.
				case "requestHelp":
				{
					object __temp_expr67 = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(requestHelpData, "data", 1113806378, true), __temp_expr66);
					requestHelpPayload = ((object) (elravan.core.CopyObject.copyObjectDynamic(__temp_expr67)) );
					break;
				}
				
				default:
				{
					throw haxe.lang.HaxeException.wrap(((string) (global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", ((string) (id) )), ". Ожидается requestHelp")) ));
				}
				
			}
			
			// The pool size cap comes from defs.commonVariables.maxIncomingHelpRequests and is passed
			// on to pushInPool, which applies it.
			int __temp_maxIncomingWishes69 = ((int) (global::haxe.lang.Runtime.getField_f(((global::evtedor.Context) (this.context) ).defs._get(new haxe.root.Array<object>(new object[]{"commonVariables"})), "maxIncomingHelpRequests", 1812139247, true)) );
			// The entry's id field is the payload's missionQueueId; it also carries the boolean
			// true and the payload's userId as a string.
			object incomingData = new global::haxe.lang.DynamicObject(new int[]{23515, 1095891606, 1812864752}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(requestHelpPayload, "missionQueueId", 984898784, true)), true, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(requestHelpPayload, "userId", 1106197254, true))}, new int[0], new double[]{});
			((global::evtedor.Context) (this.context) ).modules.incomings.pushInPool("RequestHelp", ((object) (incomingData) ), ((int) (__temp_maxIncomingWishes69) ));
		}
		
		
		/// <summary>
		/// Only context can be written through this path; other hashes go to the base object.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object value, bool handleProperties){
			switch (hash) {
				case 427267567:
				{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// The service methods come back as closures bound to this instance and its context.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties){
			switch (hash) {
				case 433885086:
				{
					return new haxe.lang.Closure(this, "storeResult", 433885086);
				}
				
				case 1057945732:
				{
					return new haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				case 427267567:
				{
					return this.context;
				}
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// useResult's arguments are converted to string and double; both service paths return null
		/// since neither method returns a value.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, haxe.root.Array dynargs){
			switch (hash) {
				case 433885086:
				{
					this.storeResult(dynargs[0]);
					break;
				}
				
				case 1057945732:
				{
					this.useResult(global::haxe.lang.Runtime.toString(dynargs[0]), global::haxe.lang.Runtime.toDouble(dynargs[1]));
					break;
				}
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		public override   void __hx_getFields(haxe.root.Array<object> baseArr){
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
