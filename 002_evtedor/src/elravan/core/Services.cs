/*
 * Keeps a list of pending service results and a map from service type to handler, tied to one
 * DataStorage. The base class throws for initHandlers, storeServiceData, clearServiceData and
 * getServiceType, so a subclass must supply them. setServices and addServices fill the pending
 * list. storeServices passes each result to storeServiceData, pushes a UseService change with the
 * result's id onto storage.changes, and then starts a new empty list. useResult finds the handler
 * for a service's type, calls the handler's useResult, and then clears that service's data.
 */
using System;
using haxe.lang;
using haxe.root;


namespace elravan.core {
	public class Services : haxe.lang.HxObject {
		
		/// <summary>
		/// Leaves every field null; __hx_createEmpty uses it.
		/// </summary>
		public Services(haxe.lang.EmptyObject empty) {
		unchecked {
		}
		}
		
		
		public Services(global::elravan.core.DataStorage storage) {
			global::elravan.core.Services.__hx_ctor_elravan_core_Services(this, storage);
		}
		
		
		/// <summary>
		/// storage and serviceResults are set before initHandlers runs, so an override can read
		/// them. handlers is still null during that call. Without an override, construction throws.
		/// </summary>
		public static void __hx_ctor_elravan_core_Services(global::elravan.core.Services me, global::elravan.core.DataStorage storage) {
			me.storage = storage;
			me.serviceResults = new global::haxe.root.Array(new object[]{});
			me.handlers = me.initHandlers();
		}
		
		
		public static new object __hx_createEmpty() {
			return new global::elravan.core.Services(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		public static new object __hx_create(global::haxe.root.Array arr) {
			return new global::elravan.core.Services(((global::elravan.core.DataStorage) (arr.__get(0)) ));
		}
		
		
		/// <summary>
		/// An override must return a map keyed by the service type's string form whose values
		/// expose a useResult(serviceId, time) method.
		/// </summary>
		public virtual global::haxe.ds.StringMap initHandlers() {
			throw global::haxe.lang.HaxeException.wrap("initHandlers not implemented");
		}
		
		
		public virtual void storeServiceData(object data) {
			throw global::haxe.lang.HaxeException.wrap("storeServiceData not implemented");
		}
		
		
		public virtual void clearServiceData(string id) {
			throw global::haxe.lang.HaxeException.wrap("clearServiceData not implemented");
		}
		
		
		public virtual object getServiceType(string id) {
			throw global::haxe.lang.HaxeException.wrap("getServiceData not implemented");
		}
		
		
		/// <summary>
		/// Stores the given array itself, so later addServices pushes and the caller's array stay
		/// the same object.
		/// </summary>
		public virtual void setServices(global::haxe.root.Array data) {
			this.serviceResults = data;
		}
		
		/// <summary>
		/// Appends the items in their order and leaves data unchanged.
		/// </summary>
		public virtual void addServices(global::haxe.root.Array data) {
			{
				int index = 0;
				while (( index < data.length )) {
					object result = ((object) (data.__get(index)) );
					 ++ index;
					this.serviceResults.push(result);
				}
				
			}
			
		}
		
		/// <summary>
		/// Example: pending results with ids "x" and "y" yield storeServiceData calls and
		/// UseService("x"), UseService("y") changes in that order. If storeServiceData throws
		/// partway, the earlier results stay stored, their changes stay pushed, and the list is not
		/// reset.
		/// </summary>
		public virtual void storeServices() {
			{
				int index = 0;
				global::haxe.root.Array results = this.serviceResults;
				while (( index < results.length )) {
					object serviceResult = results.__get(index);
					 ++ index;
					this.storeServiceData(serviceResult);
					// Each result needs an "id" field; its value is converted to a string for the
					// change.
					this.storage.changes.push(global::elravan.core.Change.UseService(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(serviceResult, "id", 23515, true))));
				}
				
			}
			
			// Assigns a fresh array rather than emptying the old one, so an array earlier given to
			// setServices keeps its items.
			this.serviceResults = new global::haxe.root.Array(new object[]{});
		}
		
		
		/// <summary>
		/// The type returned by getServiceType is converted to a string to look up the handler. The
		/// handler is called dynamically with the id and time. clearServiceData runs only after the
		/// handler returns, so a handler that throws leaves the service data in place.
		/// </summary>
		public virtual void useResult(string serviceId, double time) {
			object serviceType = this.getServiceType(serviceId);
			object handler = this.handlers.get(global::haxe.lang.Runtime.toString(serviceType));
			if (global::haxe.lang.Runtime.eq(handler, default(object))) {
				// The thrown message includes the service type in its Std.string form.
				object e = global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Для сервиса ", global::haxe.root.Std.@string(serviceType)), " не зарегистрирован обработчик");
				throw global::haxe.lang.HaxeException.wrap(e);
			}
			
			global::haxe.lang.Runtime.callField(handler, "useResult", 1057945732, new global::haxe.root.Array(new object[]{serviceId, time}));
			this.clearServiceData(serviceId);
		}
		
		
		/// <summary>
		/// Sets one of the three fields by name hash and returns the value; other hashes go to the
		/// base.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties) {
			switch (hash) {
				case 1428431209:
				{
					this.handlers = ((global::haxe.ds.StringMap) (value) );
					return value;
				}
				
				
				case 1644725569:
				{
					this.serviceResults = ((global::haxe.root.Array) (value) );
					return value;
				}
				
				
				case 1151917883:
				{
					this.storage = ((global::elravan.core.DataStorage) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Method hashes give bound closures and field hashes give the current field values.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1057945732:
				{
					return new global::haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				
				case 436972447:
				{
					return new global::haxe.lang.Closure(this, "storeServices", 436972447);
				}
				
				
				case 380094943:
				{
					return new global::haxe.lang.Closure(this, "addServices", 380094943);
				}
				
				
				case 363617376:
				{
					return new global::haxe.lang.Closure(this, "setServices", 363617376);
				}
				
				
				case 413682841:
				{
					return new global::haxe.lang.Closure(this, "getServiceType", 413682841);
				}
				
				
				case 1341031538:
				{
					return new global::haxe.lang.Closure(this, "clearServiceData", 1341031538);
				}
				
				
				case 1352866462:
				{
					return new global::haxe.lang.Closure(this, "storeServiceData", 1352866462);
				}
				
				
				case 2044373145:
				{
					return new global::haxe.lang.Closure(this, "initHandlers", 2044373145);
				}
				
				
				case 1428431209:
				{
					return this.handlers;
				}
				
				
				case 1644725569:
				{
					return this.serviceResults;
				}
				
				
				case 1151917883:
				{
					return this.storage;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// getServiceType and initHandlers return their results; the other matched calls return
		/// null.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1057945732:
				{
					this.useResult(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toDouble(dynargs.__get(1)));
					break;
				}
				
				
				case 436972447:
				{
					this.storeServices();
					break;
				}
				
				
				case 380094943:
				{
					this.addServices(((global::haxe.root.Array) (dynargs.__get(0)) ));
					break;
				}
				
				
				case 363617376:
				{
					this.setServices(((global::haxe.root.Array) (dynargs.__get(0)) ));
					break;
				}
				
				
				case 413682841:
				{
					return this.getServiceType(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 1341031538:
				{
					this.clearServiceData(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				
				case 1352866462:
				{
					this.storeServiceData(((object) (dynargs.__get(0)) ));
					break;
				}
				
				
				case 2044373145:
				{
					return this.initHandlers();
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's three field names before the base class adds its own.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("handlers");
			baseArr.push("serviceResults");
			baseArr.push("storage");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
		public global::elravan.core.DataStorage storage;
		public global::haxe.root.Array serviceResults;
		public global::haxe.ds.StringMap handlers;
	}
}
