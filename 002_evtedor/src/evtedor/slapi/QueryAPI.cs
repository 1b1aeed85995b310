/*
 * Exposes a set of game-state queries to .NET callers by forwarding each call to the wrapped
 * Queries object and turning its Haxe-side results into .NET types. Apart from an input copy in
 * GetSpeedUpDeliveryPriceList, every method has the same shape. It raises
 * queries.context.storage.writeLock, calls the matching lowercase query, lowers the flag, then
 * converts the result. On an exception the flag is lowered, the exception is stored in
 * haxe.lang.Exceptions.exception, and it is rethrown. Dynamic objects come back as Dictionary
 * instances built from their reflected field names, Haxe arrays become string arrays, and null
 * results pass through as null.
 */
using System;

#pragma warning disable 109, 1591

namespace evtedor.slapi {
	/// <summary>
	/// Holds no state of its own besides the queries reference, so several instances wrapping the
	/// same Queries object share one writeLock flag.
	/// </summary>
	public class QueryAPI {
		/// <summary>
		/// Stores the given Queries without a null check; a null here surfaces later as a
		/// NullReferenceException on the first line of whichever method is called, before the flag
		/// is touched.
		/// </summary>
		public QueryAPI(evtedor.slapi.Queries queries) {
			unchecked {
				this.queries = queries;
			}
		}
		
		
		/// <summary>
		/// Passes exp through and returns the query's int unchanged; no range check is done here,
		/// so any handling of odd exp values is entirely up to queries.getLevel.
		/// </summary>
		public virtual int GetLevel(int exp) {
			// Raised before the try block: if reaching storage throws here, nothing was set, so
			// there is nothing for the catch to reset.
			queries.context.storage.writeLock = true;
			int exp1 = exp;
			try {
				int ret = queries.getLevel(exp1);
				// Lowered on the success path before the value leaves the method, so the flag is
				// set only for the duration of the query call.
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				// Records the exception in a shared static slot before rethrowing; the bare throw
				// keeps the original stack trace.
				global::haxe.lang.Exceptions.exception = exception;
				// Lowering the flag here as well means a throwing query never leaves writeLock set
				// to true.
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual string GetTimeZone() {
			queries.context.storage.writeLock = true;
			try {
				string timeZone = queries.getTimeZone();
				queries.context.storage.writeLock = false;
				// Both branches yield the same reference: a null from the query stays null and any
				// other string is returned as is.
				return !(string.Equals(timeZone, default(string))) ? ((string) (timeZone) ) : default(string);
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual int GetLevelUpPrize() {
			queries.context.storage.writeLock = true;
			try {
				int ret = queries.getLevelUpPrize();
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		/// <summary>
		/// Rebuilds the query's dynamic object as a Dictionary keyed by its reflected field names,
		/// wrapping each field value in a new OwnedWeapon; a null result returns null rather than
		/// an empty dictionary.
		/// </summary>
		public virtual global::System.Collections.Generic.Dictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon> GetOwnedWeapons() {
			queries.context.storage.writeLock = true;
			try {
				object ret = queries.getOwnedWeapons();
				// The flag is lowered before conversion, so the reflection loop below runs with it
				// already false; if the loop throws, the catch lowers it again, which changes
				// nothing.
				queries.context.storage.writeLock = false;
				if (( ret == null )) {
					return null;
				}
				
				global::System.Collections.Generic.Dictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon> weapons = new global::System.Collections.Generic.Dictionary<string, global::evtedor.slapi.stateTypes.OwnedWeapon>();
				// Key order in the result follows the order Reflect.fields returns; Dictionary.Add
				// throws ArgumentException on a repeated key, and that exception would go through
				// the catch below.
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(ret);
				for (int i = 0; i < fields.length; i++) {
					string key = global::haxe.lang.Runtime.toString(fields.__get(i));
					weapons.Add(key, new global::evtedor.slapi.stateTypes.OwnedWeapon(global::haxe.root.Reflect.@field(ret, key)));
				}
				
				return weapons;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		/// <summary>
		/// Copies each element of the returned Haxe array into a string via Runtime.toString,
		/// keeping length and order; an empty array gives an empty string array and null gives
		/// null.
		/// </summary>
		public virtual string[] GetEquippedWeaponsIds() {
			queries.context.storage.writeLock = true;
			try {
				global::haxe.root.Array ret = queries.getEquippedWeaponsIds();
				queries.context.storage.writeLock = false;
				if (( ret == null )) {
					return null;
				}
				
				string[] ids = new string[ret.length];
				for (int i = 0; i < ids.Length; i++) {
					ids[i] = global::haxe.lang.Runtime.toString(ret.__get(i));
				}
				
				return ids;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		/// <summary>
		/// Returns the query's double directly; whatever queries.getWeaponParameter does with an
		/// unknown weapon or parameter id is what the caller sees.
		/// </summary>
		public virtual double GetWeaponParameter(string weaponId, string parameterId) {
			queries.context.storage.writeLock = true;
			string weaponId1 = weaponId;
			string parameterId1 = parameterId;
			try {
				double ret = queries.getWeaponParameter(weaponId1, parameterId1);
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual global::System.Collections.Generic.Dictionary<string, double> GetWeaponAllParameters(string weaponId) {
			queries.context.storage.writeLock = true;
			string weaponId1 = weaponId;
			try {
				object result = queries.getWeaponAllParameters(weaponId1);
				queries.context.storage.writeLock = false;
				if (( result == null )) {
					return null;
				}
				
				global::System.Collections.Generic.Dictionary<string, double> parameters = new global::System.Collections.Generic.Dictionary<string, double>();
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(result);
				for (int i = 0; i < fields.length; i++) {
					string key = global::haxe.lang.Runtime.toString(fields.__get(i));
					parameters.Add(key, global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.@field(result, key)));
				}
				
				return parameters;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		/// <summary>
		/// Uses the same conversion as GetWeaponAllParameters and differs only in the query it
		/// calls, so the two loops should be kept in step.
		/// </summary>
		public virtual global::System.Collections.Generic.Dictionary<string, double> GetMaxUpgradedWeapon(string weaponId) {
			queries.context.storage.writeLock = true;
			string weaponId1 = weaponId;
			try {
				object result = queries.getMaxUpgradedWeapon(weaponId1);
				queries.context.storage.writeLock = false;
				if (( result == null )) {
					return null;
				}
				
				global::System.Collections.Generic.Dictionary<string, double> parameters = new global::System.Collections.Generic.Dictionary<string, double>();
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(result);
				for (int i = 0; i < fields.length; i++) {
					string key = global::haxe.lang.Runtime.toString(fields.__get(i));
					parameters.Add(key, global::haxe.lang.Runtime.toDouble(global::haxe.root.Reflect.@field(result, key)));
				}
				
				return parameters;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		/// <summary>
		/// Boolean queries like this one forward their argument unchanged and add nothing beyond
		/// the flag handling.
		/// </summary>
		public virtual bool IsConsumableAlreadyUsed(string consumableId) {
			queries.context.storage.writeLock = true;
			string consumableId1 = consumableId;
			try {
				bool ret = queries.isConsumableAlreadyUsed(consumableId1);
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual int GetKillsCount() {
			queries.context.storage.writeLock = true;
			try {
				int ret = queries.getKillsCount();
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual int GetEarnedReward() {
			queries.context.storage.writeLock = true;
			try {
				int ret = queries.getEarnedReward();
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual string GetCurrentMissionStateCode() {
			queries.context.storage.writeLock = true;
			try {
				string ret = queries.getCurrentMissionStateCode();
				queries.context.storage.writeLock = false;
				return !(string.Equals(ret, default(string))) ? ((string) (ret) ) : default(string);
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual int GetResourceAmount(string resourceCode) {
			queries.context.storage.writeLock = true;
			string resourceCode1 = resourceCode;
			try {
				int ret = queries.getResourceAmount(resourceCode1);
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		/// <summary>
		/// time is forwarded as a double with no rounding or unit change, and the int result comes
		/// back unchanged.
		/// </summary>
		public virtual int GetEnergyAmountOnLastSpent(double time) {
			queries.context.storage.writeLock = true;
			double time1 = time;
			try {
				int ret = queries.getEnergyAmountOnLastSpent(time1);
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		/// <summary>
		/// Both times are forwarded as given; any ordering between time and deliveryTime is left to
		/// queries.getSpeedUpDeliveryPrice.
		/// </summary>
		public virtual int GetSpeedUpDeliveryPrice(double time, double deliveryTime) {
			queries.context.storage.writeLock = true;
			double time1 = time;
			double deliveryTime1 = deliveryTime;
			try {
				int ret = queries.getSpeedUpDeliveryPrice(time1, deliveryTime1);
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		/// <summary>
		/// Turns the int array into a Haxe array, asks for prices, and returns them as a
		/// name-to-int map. For input {60, 300} the Haxe array holds boxed 60 at index 0 and 300 at
		/// index 1.
		/// </summary>
		public virtual global::System.Collections.Generic.Dictionary<string, int> GetSpeedUpDeliveryPriceList(int[] deliveryTimeList) {
			// The input array is copied before the lock is taken, so a failed copy leaves no lock.
			global::haxe.root.Array deliveryTimeList1 = default(global::haxe.root.Array);
			{
				// A null deliveryTimeList throws NullReferenceException here, before the flag is
				// raised; an empty array gives an empty Haxe array that is still passed to the
				// query.
				int length = ((global::System.Array) (deliveryTimeList) ).Length;
				// The Haxe array is built over an object array of the same length, so the loop
				// below writes into slots that already exist.
				deliveryTimeList1 = new global::haxe.root.Array(new object[length]);
				{
					global::haxe.root.Array target = deliveryTimeList1;
					int index = 0;
					int count = ((global::System.Array) (deliveryTimeList) ).Length;
					while (( index < count )) {
						// index++ post-increments, so i runs from 0 to count-1 and each int is
						// boxed into the matching slot of target.
						int i = index++;
						int value = deliveryTimeList[i];
						target.__set(i, value);
					}
					
				}
				
			}
			
			queries.context.storage.writeLock = true;
			try {
				object result = queries.getSpeedUpDeliveryPriceList(deliveryTimeList1);
				queries.context.storage.writeLock = false;
				if (( result == null )) {
					return null;
				}
				
				global::System.Collections.Generic.Dictionary<string, int> prices = new global::System.Collections.Generic.Dictionary<string, int>();
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(result);
				for (int i = 0; i < fields.length; i++) {
					string key = global::haxe.lang.Runtime.toString(fields.__get(i));
					prices.Add(key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.@field(result, key)));
				}
				
				return prices;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual bool IsAvaliableUniqueItem(string itemId) {
			queries.context.storage.writeLock = true;
			string itemId1 = itemId;
			try {
				bool ret = queries.isAvaliableUniqueItem(itemId1);
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual bool CheckTutorialCondition(string tutorialId, bool hasTriggered) {
			queries.context.storage.writeLock = true;
			string tutorialId1 = tutorialId;
			bool hasTriggered1 = hasTriggered;
			try {
				bool ret = queries.checkTutorialCondition(tutorialId1, hasTriggered1);
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual bool IsConsumableLocked(string consumableId) {
			queries.context.storage.writeLock = true;
			string consumableId1 = consumableId;
			try {
				bool ret = queries.isConsumableLocked(consumableId1);
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		public virtual bool IsOffersLocked() {
			queries.context.storage.writeLock = true;
			try {
				bool ret = queries.isOffersLocked();
				queries.context.storage.writeLock = false;
				return ret;
			}
			catch (global::System.Exception exception) {
				global::haxe.lang.Exceptions.exception = exception;
				queries.context.storage.writeLock = false;
				throw ;
			}
		}
		
		
		
		
		/// <summary>
		/// Shared by every method; its context.storage.writeLock is the only state this class
		/// changes.
		/// </summary>
		protected evtedor.slapi.Queries queries;
		
		
	}
}


#pragma warning restore 109, 1591
