/*
 * Applies a stored payment service result to the player. storeResult saves an incoming result
 * under self.services, keyed by its id. useResult later reads that entry back by the same id,
 * resolves the purchased product through the products and productValues definitions, grants the
 * product's resource, then updates purchase counters and the last payment time. Both methods work
 * only through the shared Context, whose storage holds per-player state and whose defs hold
 * definitions. storeResult for an id must therefore run before useResult for that id, or useResult
 * throws.
 */
namespace evtedor.services {
	using elravan.core;
	using haxe.lang;
	using System;
	public class PaymentServiceHandler : haxe.lang.HxObject, haxe.lang.IHxObject, elravan.core.IServiceHandler, evtedor.services.IEvtedorServiceHandler {
		
		
		/// <summary>
		/// Leaves context null. __hx_createEmpty uses this constructor, so context must be
		/// assigned, for example through __hx_setField, before storeResult or useResult runs, since
		/// both dereference it.
		/// </summary>
		public PaymentServiceHandler(haxe.lang.EmptyObject empty){
		}
		
		
		public PaymentServiceHandler(evtedor.Context context){
			evtedor.services.PaymentServiceHandler.__hx_ctor_evtedor_services_PaymentServiceHandler(this, context);
		}
		
		
		public static   void __hx_ctor_evtedor_services_PaymentServiceHandler(evtedor.services.PaymentServiceHandler __temp_me66, evtedor.Context context){
			__temp_me66.context = context;
		}
		
		
		public static new object __hx_createEmpty(){
			return new evtedor.services.PaymentServiceHandler(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		/// <summary>
		/// Builds from a positional argument array whose element 0 must be a Context; the cast
		/// throws for any other type.
		/// </summary>
		public static new object __hx_create(haxe.root.Array arr){
			return new evtedor.services.PaymentServiceHandler(((evtedor.Context) (arr[0]) ));
		}
		
		
		/// <summary>
		/// Single way to reach storage, defs and modules; every read and write in this class goes
		/// through it.
		/// </summary>
		public  evtedor.Context context;
		
		
		/// <summary>
		/// Writes an entry at self.services.&lt;id&gt;: id and type are turned into strings, and
		/// data is wrapped one level deeper in a single-field object. useResult relies on that
		/// shape when it inspects the first field name of data.
		/// </summary>
		public virtual  void storeResult(object result){
			haxe.root.Array<object> arr = new haxe.root.Array<object>(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object __temp_arrobj45 = ((object) (new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), new global::haxe.lang.DynamicObject(new int[]{1842834182}, new object[]{global::haxe.lang.Runtime.getField(result, "data", 1113806378, true)}, new int[0], new double[]{}), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}, new int[0], new double[]{})) );
			((global::evtedor.Context) (this.context) ).storage._set(((haxe.root.Array<object>) (arr) ), ((object) (__temp_arrobj45) ));
		}
		
		
		/// <summary>
		/// Consumes the entry saved under id. Every check that can throw runs before the first side
		/// effect, the addResource call, so a failed lookup leaves storage and the player's
		/// resources untouched. time is used only as the stored lastPaymentTime.
		/// </summary>
		public virtual  void useResult(string id, double time){
			object serviceResult = ((global::evtedor.Context) (this.context) ).storage._get(new haxe.root.Array<object>(new object[]{"self", "services", id}));
			object __temp_serviceResult46 = default(object);
			// With no entry stored for this id the method throws here, before any lookup or write.
			if (( serviceResult != null )) {
				__temp_serviceResult46 = serviceResult;
			}
			else {
				throw haxe.lang.HaxeException.wrap(((string) ("Value is null! (at src/evtedor/services/PaymentServiceHandler.hx:20: characters 21-66)") ));
			}
			
			object paymentData = __temp_serviceResult46;
			object paymentResult = default(object);
			// Only the first field name of data decides the payload kind; an entry written by
			// storeResult holds exactly one field there.
			string __temp_expr49 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(paymentData, "data", 1113806378, true))[0]);
			switch (__temp_expr49) {
				// Only the payment kind is accepted, and its value goes through
				// CopyObject.copyObjectDynamic before use; any other name throws with the id in
				// the message.
				case "payment":
				{
					object __temp_expr50 = global::haxe.root.Reflect.field(global::haxe.lang.Runtime.getField(paymentData, "data", 1113806378, true), __temp_expr49);
					paymentResult = ((object) (elravan.core.CopyObject.copyObjectDynamic(__temp_expr50)) );
					break;
				}
				
				default:
				{
					throw haxe.lang.HaxeException.wrap(((string) (global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", ((string) (id) )), ". Ожидается payment")) ));
				}
				
			}
			
			object __temp_paymentResult52 = ((object) (paymentResult) );
			object paymentData1 = __temp_paymentResult52;
			string __temp_bundleId53 = default(string);
			// defs.products maps the purchased productId to a bundle id, which then keys
			// defs.productValues. Example: products.p1 = "b1" leads to productValues.b1; a null at
			// either step throws.
			string productBundleId = global::haxe.lang.Runtime.toString(((global::evtedor.Context) (this.context) ).defs._get(new haxe.root.Array<object>(new object[]{"products", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(paymentData1, "productId", 1698535658, true))})));
			if ( ! (string.Equals(productBundleId, null)) ) {
				__temp_bundleId53 = productBundleId;
			}
			else {
				throw haxe.lang.HaxeException.wrap(((string) ("Value is null! (at src/evtedor/services/PaymentServiceHandler.hx:26: characters 29-78)") ));
			}
			
			string rewardId = __temp_bundleId53;
			object __temp_productValues54 = default(object);
			object productValues = ((global::evtedor.Context) (this.context) ).defs._get(new haxe.root.Array<object>(new object[]{"productValues", rewardId}));
			if (( productValues != null )) {
				__temp_productValues54 = productValues;
			}
			else {
				throw haxe.lang.HaxeException.wrap(((string) ("Value is null! (at src/evtedor/services/PaymentServiceHandler.hx:27: characters 40-87)") ));
			}
			
			object product = __temp_productValues54;
			// A product with a flat amount grants that many units of product.id, otherwise the
			// amount comes per region. Both branches record PaymentService with the productId as
			// the reason.
			if (global::haxe.root.Reflect.hasField(product, "amount")) {
				int __temp_amount55 = default(int);
				if (global::haxe.root.Reflect.hasField(product, "amount")) {
					__temp_amount55 = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(product, "amount", 1426264536, true));
				}
				else {
					throw haxe.lang.HaxeException.wrap(((string) ("Field \"amount\" is missing") ));
				}
				
				((global::evtedor.Context) (this.context) ).modules.player.addResource(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(product, "id", 23515, true)), ((int) (__temp_amount55) ), global::evtedor.modules.ResourceChangeReason.PaymentService(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(paymentData1, "productId", 1698535658, true))));
			}
			else {
				// The current region read from storage picks a field of regionsAmount. Example:
				// regionsAmount {eu: 50, us: 80} with currentRegionId "us" grants 80. A missing
				// regionsAmount or a null region throws before anything is added.
				string currentRegionId = global::haxe.lang.Runtime.toString(((global::evtedor.Context) (this.context) ).storage._get(new haxe.root.Array<object>(new object[]{"self", "currentRegionId"})));
				int amount = default(int);
				object __temp_expr56 = default(object);
				if (global::haxe.root.Reflect.hasField(product, "regionsAmount")) {
					__temp_expr56 = global::haxe.lang.Runtime.getField(product, "regionsAmount", 2052842551, true);
				}
				else {
					throw haxe.lang.HaxeException.wrap(((string) ("Field \"regionsAmount\" is missing") ));
				}
				
				object __temp_regionsAmount57 = ((object) (__temp_expr56) );
				string __temp_field58 = default(string);
				if ( ! (string.Equals(currentRegionId, null)) ) {
					__temp_field58 = currentRegionId;
				}
				else {
					throw haxe.lang.HaxeException.wrap(((string) ("Value is null! (at src/evtedor/services/PaymentServiceHandler.hx:36: characters 84-106)") ));
				}
				
				amount = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(__temp_regionsAmount57, __temp_field58));
				((global::evtedor.Context) (this.context) ).modules.player.addResource(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(product, "id", 23515, true)), ((int) (amount) ), global::evtedor.modules.ResourceChangeReason.PaymentService(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(paymentData1, "productId", 1698535658, true))));
			}
			
			// A counter never stored counts as 0, so the first purchase writes 1.
			object storedCounterIapPurchased = ((global::evtedor.Context) (this.context) ).storage._get(new haxe.root.Array<object>(new object[]{"self", "counterIapPurchased"}));
			int __temp_counterIapPurchased59 = ( ( storedCounterIapPurchased != null ) ? (global::haxe.lang.Runtime.toInt(storedCounterIapPurchased)) : (0) );
			((global::evtedor.Context) (this.context) ).storage._set(new haxe.root.Array<object>(new object[]{"self", "counterIapPurchased"}), ((int) (( __temp_counterIapPurchased59 + 1 )) ));
			object storedMoneySpentIapPurchased = ((global::evtedor.Context) (this.context) ).storage._get(new haxe.root.Array<object>(new object[]{"self", "moneySpentIapPurchased"}));
			// Adds the product's usdPrice parsed by Std.parseInt, or 0 when the product has no
			// usdPrice, and keeps the total as an int. Example: stored 10 and usdPrice "5" store
			// 15.
			int __temp_moneySpentIapPurchased60 = ( ( ( storedMoneySpentIapPurchased != null ) ? (global::haxe.lang.Runtime.toInt(storedMoneySpentIapPurchased)) : (0) ) + global::haxe.lang.Runtime.toInt(global::haxe.root.Std.parseInt(( ( global::haxe.root.Reflect.hasField(product, "usdPrice") ) ? (((string) (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(product, "usdPrice", 698045539, true))) )) : (((string) ("0") )) ))));
			((global::evtedor.Context) (this.context) ).storage._set(new haxe.root.Array<object>(new object[]{"self", "moneySpentIapPurchased"}), ((int) (__temp_moneySpentIapPurchased60) ));
			// Per-product purchase count, starting from 0 like the other counters; lastPaymentTime
			// is then overwritten with time, not accumulated.
			object storedPaymentStatistic = ((global::evtedor.Context) (this.context) ).storage._get(new haxe.root.Array<object>(new object[]{"self", "paymentStatistic", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(paymentData1, "productId", 1698535658, true))}));
			int __temp_paymentStatistic61 = ( ( storedPaymentStatistic != null ) ? (global::haxe.lang.Runtime.toInt(storedPaymentStatistic)) : (0) );
			((global::evtedor.Context) (this.context) ).storage._set(new haxe.root.Array<object>(new object[]{"self", "paymentStatistic", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(paymentData1, "productId", 1698535658, true))}), ((int) (( __temp_paymentStatistic61 + 1 )) ));
			((global::evtedor.Context) (this.context) ).storage._set(new haxe.root.Array<object>(new object[]{"self", "lastPaymentTime"}), ((double) (time) ));
		}
		
		
		/// <summary>
		/// Only the hash that __hx_getField also maps to context is writable here; other fields
		/// fall through to the base object.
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
		/// storeResult and useResult come back as closures bound to this instance, so a caller
		/// holding one still acts on this handler's context.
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
		/// useResult's arguments are converted to string and double, storeResult gets element 0 as
		/// is, and both paths return null.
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
