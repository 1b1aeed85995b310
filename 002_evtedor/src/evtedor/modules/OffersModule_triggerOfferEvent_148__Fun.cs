/*
 * Holds game-state modules that each keep only a context reference and do their work through it.
 * They read static definitions from context.defs and read and write per-player values under "self"
 * paths in context.storage. PeriodCounterModule keeps refillable counters with scheduled reset
 * times. PlayerModule tracks experience, levels and resource balances; spending uses
 * ResourceExchangeModule to turn a shortfall into a hard-currency cost. RandomModule advances a
 * seed kept in storage, and weightedRandom uses it to pick an item by weight. The small function
 * class reads an item's "weight" field and fits the weight-function argument that weightedRandom
 * expects.
 */
using System;

using evtedor.modules;

namespace evtedor.modules
{
	/// <summary>
	/// Function object that maps an item to its "weight" field. weightedRandom calls its
	/// getWeightFunc with __hx_invoke1_f(0, item), which is the entry point this class overrides.
	/// </summary>
	public class OffersModule_triggerOfferEvent_148__Fun : global::haxe.lang.Function
	{
		
		public OffersModule_triggerOfferEvent_148__Fun() : base(1, 1)
		{
		}
		
		
		public static OffersModule_triggerOfferEvent_148__Fun __hx_current;
		
		/// <summary>
		/// Returns the weight as a double. The item comes in either as the dynamic argument or,
		/// when that is the runtime's undefined marker, as the boxed float argument.
		/// </summary>
		public override double __hx_invoke1_f(double __fn_float1, object __fn_dyn1)
		{
			// Picks the dynamic argument unless it is undefined; weightedRandom always passes the
			// item as the dynamic argument, so that path reads the item itself.
			object a = ( (__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? (((object) (__fn_float1) )) : (__fn_dyn1) );
			// Reads "weight" from the item and casts it to int. An item with no such field is
			// handled however the runtime's field lookup handles it, with the error flag set to
			// true.
			int ret = ((int) (global::haxe.lang.Runtime.getField_f(((object) (a) ), "weight", 27685240, true)) );
			return ((double) (ret) );
		}
		
		
	}
}

namespace evtedor.modules
{
	/// <summary>
	/// Keeps per-type counters in storage under self.periodCounters. Each counter is refilled to
	/// its defined maxCount once its scheduled time, adjusted by the stored time-zone offset, has
	/// passed. initializePeriodCounters creates or refreshes the counters, decrease consumes one
	/// unit, and resetCounter performs the refill.
	/// </summary>
	public class PeriodCounterModule : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Creates an instance with no context. Any counter method fails until context is assigned,
		/// for example through __hx_setField.
		/// </summary>
		public PeriodCounterModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public PeriodCounterModule(global::evtedor.Context context)
		{
			global::evtedor.modules.PeriodCounterModule.__hx_ctor_evtedor_modules_PeriodCounterModule(this, context);
		}
		
		
		/// <summary>
		/// Stores only the context. All counter state lives in context.storage, so separate
		/// instances that share a context see the same counters.
		/// </summary>
		public static void __hx_ctor_evtedor_modules_PeriodCounterModule(global::evtedor.modules.PeriodCounterModule __temp_me52, global::evtedor.Context context)
		{
			__temp_me52.context = context;
		}
		
		
		public static object __hx_createEmpty()
		{
			return new global::evtedor.modules.PeriodCounterModule(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		/// <summary>
		/// Expects the Context as element 0 of the argument array.
		/// </summary>
		public static object __hx_create(global::haxe.root.Array arr)
		{
			return new global::evtedor.modules.PeriodCounterModule(((global::evtedor.Context) (arr.__get(0)) ));
		}
		
		
		public global::evtedor.Context context;
		
		/// <summary>
		/// Walks every definition under defs.periodCounters at the given time. It creates a missing
		/// counter full, with its next reset time set, and resets an existing counter that is due.
		/// Counters are stored by the definition's "type" value, not by the definition key. If two
		/// definitions share a type, the first one in key order creates the entry and the later
		/// ones only trigger a due reset on it.
		/// </summary>
		public virtual void initializePeriodCounters(double time)
		{
			bool __temp_null1686 = false;
			object __temp_expr1678;
			__temp_expr1678 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "periodCounters"}));
			// A missing container is replaced by an empty object. Without that, the checked read
			// just below would throw.
			if (( __temp_expr1678 == default(object) )) {
				__temp_null1686 = true;
			}
			else {
				__temp_null1686 = false;
			}
			
			if (__temp_null1686) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "periodCounters"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			}
			
			object __temp_stmt1683 = default(object);
			object __temp_expr1679;
			__temp_expr1679 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "periodCounters"}));
			if (( __temp_expr1679 != default(object) )) {
				__temp_stmt1683 = ((object) (__temp_expr1679) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/PeriodCounterModule.hx:17: characters 23-70)");
			}
			
			object localStorePeriodCounters = ((object) (__temp_stmt1683) );
			object definePeriodCounters = this.context.defs._get(new global::haxe.root.Array(new object[]{"periodCounters"}));
			{
				int _g = 0;
				// orderedKeys gives the definition keys in a fixed order, which decides which
				// definition creates a shared-type entry first.
				global::haxe.root.Array __temp_doAnoKeyItera1680 = global::_DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (definePeriodCounters) ));
				while (( _g < __temp_doAnoKeyItera1680.length )) {
					string key = global::haxe.lang.Runtime.toString(__temp_doAnoKeyItera1680.__get(_g));
					 ++ _g;
					object val = global::haxe.root.Reflect.field(((object) (definePeriodCounters) ), ((string) (key) ));
					string counterType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((object) (val) ), "type", 1292432058, true));
					bool __temp_null1689 = false;
					object __temp_expr1681;
					__temp_expr1681 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "periodCounters", counterType}));
					if (( __temp_expr1681 == default(object) )) {
						__temp_null1689 = true;
					}
					else {
						__temp_null1689 = false;
					}
					
					if (__temp_null1689) {
						double nextResetTime = ((double) (0) );
						int resetPeriod1 = ((int) (global::haxe.lang.Runtime.getField_f(((object) (val) ), "resetPeriod", 1529865264, true)) );
						// Rounds time down to a multiple of resetPeriod, then adds one period and
						// resetUpdateTime. Example: time 100000, resetPeriod 86400 and
						// resetUpdateTime 3600 give 100000 - 13600 = 86400, then 86400 + 86400 +
						// 3600 = 176400.
						nextResetTime = ((double) (global::System.Math.Floor(((double) (((time - ((time % ((double) (resetPeriod1) )))) + ((double) (0.5) ))) )) ) + ((double) (resetPeriod1) ) + ((int) (global::haxe.lang.Runtime.getField_f(((object) (val) ), "resetUpdateTime", 1301871973, true)) ));
						double nextPeriodTime = ((double) (nextResetTime) );
						int maxCount = ((int) (global::haxe.lang.Runtime.getField_f(((object) (val) ), "maxCount", 1954584459, true)) );
						{
							// The new entry has id = the definition key (used later to find the
							// definition), count = maxCount and nextPeriodTime as computed above.
							this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "periodCounters", counterType}), ((object) (new global::haxe.lang.DynamicObject(new int[]{23515}, new object[]{((string) (key) )}, new int[]{1248019663, 1723647105}, new double[]{((double) (maxCount) ), ((double) (nextPeriodTime) )})) ));
						}
						
					}
					else if (this.readyToReset(((double) (time) ), counterType)) {
						this.resetCounter(((double) (time) ), counterType);
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Tells whether the counter of this type may be refilled. That is the case when its
		/// nextPeriodTime minus the stored time-zone offset is at or before time. A type with no
		/// stored counter yields false.
		/// </summary>
		public virtual bool readyToReset(double time, string type)
		{
			bool __temp_null1691 = false;
			object __temp_expr1692;
			__temp_expr1692 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "periodCounters", type}));
			if (( __temp_expr1692 == default(object) )) {
				__temp_null1691 = true;
			}
			else {
				__temp_null1691 = false;
			}
			
			if (__temp_null1691) {
				return false;
			}
			
			object localCounterObj = default(object);
			object localTimeZoneOffset = default(object);
			object __temp_stmt1694 = default(object);
			object __temp_expr1693;
			__temp_expr1693 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "periodCounters", type}));
			if (( __temp_expr1693 != default(object) )) {
				__temp_stmt1694 = ((object) (__temp_expr1693) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/PeriodCounterModule.hx:39: characters 33-86)");
			}
			
			localCounterObj = ((object) (__temp_stmt1694) );
			object __temp_stmt1697 = default(object);
			object __temp_expr1696;
			// self.tzOffset must be in storage for any existing counter. Without it, this method,
			// and every caller that reaches it, throws.
			__temp_expr1696 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"}));
			if (( __temp_expr1696 != default(object) )) {
				__temp_stmt1697 = ((object) (__temp_expr1696) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/PeriodCounterModule.hx:40: characters 52-93)");
			}
			
			localTimeZoneOffset = ((object) (__temp_stmt1697) );
			// Example: nextPeriodTime 176400 and tzOffset 3600 give 172800, so the counter is due
			// at any time of 172800 or later.
			return ((double) (global::haxe.lang.Runtime.getField_f(((object) (localCounterObj) ), "nextPeriodTime", 1723647105, true)) ) - ((double) (global::haxe.lang.Runtime.toDouble(((object) (localTimeZoneOffset) ))) ) <= time;
		}
		
		
		/// <summary>
		/// Returns the stored count for the type, or 0 when no counter of that type exists. The
		/// time argument is not used.
		/// </summary>
		public virtual int count(double time, string type)
		{
			bool __temp_null1698 = false;
			object __temp_expr1699;
			__temp_expr1699 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "periodCounters", type}));
			if (( __temp_expr1699 == default(object) )) {
				__temp_null1698 = true;
			}
			else {
				__temp_null1698 = false;
			}
			
			if (__temp_null1698) {
				return 0;
			}
			
			object localCounterObj = default(object);
			object __temp_stmt1701 = default(object);
			object __temp_expr1700;
			__temp_expr1700 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "periodCounters", type}));
			if (( __temp_expr1700 != default(object) )) {
				__temp_stmt1701 = ((object) (__temp_expr1700) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/PeriodCounterModule.hx:46: characters 15-68)");
			}
			
			localCounterObj = ((object) (__temp_stmt1701) );
			return ((int) (global::haxe.lang.Runtime.getField_f(((object) (localCounterObj) ), "count", 1248019663, true)) );
		}
		
		
		/// <summary>
		/// Consumes one unit and returns true, or returns false when nothing is left. A refill is
		/// attempted only when the count is already 0 and the counter is due. A counter that still
		/// holds units is decremented even after its period has passed. A missing type gives count
		/// 0 and readyToReset false, so it returns false.
		/// </summary>
		public virtual bool decrease(double time, string type)
		{
			if (( this.count(((double) (time) ), ((string) (type) )) == 0 )) {
				if (( ! (this.readyToReset(((double) (time) ), ((string) (type) ))) )) {
					return false;
				}
				else {
					{
						// The refill result is not needed, because the count is read again below.
						bool tmp = this.resetCounter(((double) (time) ), ((string) (type) ));
					}
					
				}
				
			}
			
			// Reads the count again so a refill just done is seen. Example: with count 0 and a due
			// counter of maxCount 5, the refill sets 5, this reads 5 and 4 is stored.
			int localCounterValue = ((int) (this.count(((double) (time) ), ((string) (type) ))) );
			if (( localCounterValue > 0 )) {
				{
					// Writes only the count field of the stored counter object and leaves id and
					// nextPeriodTime as they are.
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "periodCounters", type, "count"}), ((object) (((int) (localCounterValue - 1) )) ));
				}
				
				return true;
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Refills a due counter to its definition's maxCount and schedules the next reset from the
		/// given time. Returns false and changes nothing when the counter is not due or does not
		/// exist. Throws when the stored id no longer names a definition.
		/// </summary>
		public virtual bool resetCounter(double time, string type)
		{
			if (( ! (this.readyToReset(((double) (time) ), ((string) (type) ))) )) {
				return false;
			}
			
			object localCounterObj = default(object);
			object __temp_stmt1704 = default(object);
			object __temp_expr1703;
			__temp_expr1703 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "periodCounters", type}));
			if (( __temp_expr1703 != default(object) )) {
				__temp_stmt1704 = ((object) (__temp_expr1703) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/PeriodCounterModule.hx:72: characters 27-80)");
			}
			
			localCounterObj = ((object) (__temp_stmt1704) );
			object localCounterDef = default(object);
			object __temp_stmt1706 = default(object);
			object __temp_expr1705;
			// Finds the definition through the id saved at creation, because storage is keyed by
			// type rather than by definition key.
			__temp_expr1705 = this.context.defs._get(new global::haxe.root.Array(new object[]{"periodCounters", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(((object) (localCounterObj) ), "id", 23515, true))}));
			if (( __temp_expr1705 != default(object) )) {
				__temp_stmt1706 = ((object) (__temp_expr1705) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/PeriodCounterModule.hx:73: characters 25-81)");
			}
			
			localCounterDef = ((object) (__temp_stmt1706) );
			double nextResetTime = ((double) (0) );
			int resetPeriod1 = ((int) (global::haxe.lang.Runtime.getField_f(((object) (localCounterDef) ), "resetPeriod", 1529865264, true)) );
			// The schedule is rebuilt from the current time, not from the old nextPeriodTime. If
			// several periods were missed, only one refill happens and the next reset lands after
			// the current period.
			nextResetTime = ((double) (global::System.Math.Floor(((double) (((time - ((time % ((double) (resetPeriod1) )))) + ((double) (0.5) ))) )) ) + ((double) (resetPeriod1) ) + ((int) (global::haxe.lang.Runtime.getField_f(((object) (localCounterDef) ), "resetUpdateTime", 1301871973, true)) ));
			double nextPeriodTime = ((double) (nextResetTime) );
			int maxCount = ((int) (global::haxe.lang.Runtime.getField_f(((object) (localCounterDef) ), "maxCount", 1954584459, true)) );
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "periodCounters", type, "nextPeriodTime"}), ((object) (nextPeriodTime) ));
			// Sets the count to maxCount instead of adding to it, so units left over from before
			// are not carried forward.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "periodCounters", type, "count"}), ((object) (maxCount) ));
			return true;
		}
		
		
		/// <summary>
		/// Dynamic field assignment. Only context is handled here; any other field goes to the base
		/// implementation.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			switch (hash) {
				case 427267567:
				{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic field read. Method names return a closure bound to this instance, context
		/// returns the field, and anything else goes to the base.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash) {
				case 255325421:
				{
					return new global::haxe.lang.Closure(this, "resetCounter", 255325421);
				}
				
				
				case 1002165342:
				{
					return new global::haxe.lang.Closure(this, "decrease", 1002165342);
				}
				
				
				case 1248019663:
				{
					return new global::haxe.lang.Closure(this, "count", 1248019663);
				}
				
				
				case 1794719793:
				{
					return new global::haxe.lang.Closure(this, "readyToReset", 1794719793);
				}
				
				
				case 86861192:
				{
					return new global::haxe.lang.Closure(this, "initializePeriodCounters", 86861192);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic call. Arguments are taken by position from dynargs; the counter methods expect
		/// (time, type). initializePeriodCounters has no result, so that case falls through and
		/// returns null.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash) {
				case 255325421:
				{
					return this.resetCounter(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
				}
				
				
				case 1002165342:
				{
					return this.decrease(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
				}
				
				
				case 1248019663:
				{
					return this.count(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
				}
				
				
				case 1794719793:
				{
					return this.readyToReset(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toString(dynargs.__get(1)));
				}
				
				
				case 86861192:
				{
					this.initializePeriodCounters(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Reports context as this class's only data field before adding the base class's fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}

namespace evtedor.modules
{
	/// <summary>
	/// Keeps player progress in storage under self.player: experience, resource balances and totals
	/// of resources spent. Levels and level-up prizes come from defs.playerLevelsTable. Spending
	/// that cannot be covered can be converted to hard currency through the resourceExchange
	/// module.
	/// </summary>
	public class PlayerModule : global::haxe.lang.HxObject
	{
		
		/// <summary>
		/// Creates an instance with no context; it must be assigned before any player method is
		/// used.
		/// </summary>
		public PlayerModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public PlayerModule(global::evtedor.Context context)
		{
			global::evtedor.modules.PlayerModule.__hx_ctor_evtedor_modules_PlayerModule(this, context);
		}
		
		
		public static void __hx_ctor_evtedor_modules_PlayerModule(global::evtedor.modules.PlayerModule __temp_me54, global::evtedor.Context context)
		{
			__temp_me54.context = context;
		}
		
		
		public static object __hx_createEmpty()
		{
			return new global::evtedor.modules.PlayerModule(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		public static object __hx_create(global::haxe.root.Array arr)
		{
			return new global::evtedor.modules.PlayerModule(((global::evtedor.Context) (arr.__get(0)) ));
		}
		
		
		public global::evtedor.Context context;
		
		/// <summary>
		/// Counts table entries, from the start, whose "exp" is not above the given experience, and
		/// stops at the first entry that is above it. Example: entry exps 0, 100, 250 and exp 120
		/// give level 2. An empty table gives 0. The result only makes sense when the table is
		/// sorted by exp.
		/// </summary>
		public virtual int getLevel(int exp)
		{
			int localCurrentLevel = 0;
			{
				int _g1 = 0;
				global::haxe.root.Array _g = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"playerLevelsTable"}))) );
				while (( _g1 < _g.length )) {
					object level = _g.__get(_g1);
					 ++ _g1;
					if (( global::haxe.lang.Runtime.compare(((object) (exp) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(((object) (level) ), "exp", 5049501, true)) )) )) < 0 )) {
						break;
					}
					
					localCurrentLevel++;
				}
				
			}
			
			return localCurrentLevel;
		}
		
		
		/// <summary>
		/// Returns the hardPrize of the last table entry reached by the stored experience, or 0 if
		/// none is reached. A missing exp counts as 0. With exps 0, 100, 250 and stored exp 120, it
		/// returns the second entry's prize.
		/// </summary>
		public virtual int getLevelUpPrize()
		{
			object __temp_stmt1710 = default(object);
			int __temp_expr1707;
			object __temp_expr1708;
			__temp_expr1708 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "exp"}));
			if (( __temp_expr1708 != default(object) )) {
				__temp_expr1707 = global::haxe.lang.Runtime.toInt(__temp_expr1708);
			}
			else {
				__temp_expr1707 = ((int) (0) );
			}
			
			__temp_stmt1710 = ((object) (__temp_expr1707) );
			int localExp = ((int) (__temp_stmt1710) );
			int localPrize = ((int) (0) );
			{
				int _g1 = ((int) (0) );
				global::haxe.root.Array _g = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"playerLevelsTable"}))) );
				while (( _g1 < _g.length )) {
					object wasLevel = _g.__get(_g1);
					 ++ _g1;
					if (( global::haxe.lang.Runtime.compare(((object) (localExp) ), ((object) (((int) (global::haxe.lang.Runtime.getField_f(((object) (wasLevel) ), "exp", 5049501, true)) )) )) < 0 )) {
						break;
					}
					
					// Each reached entry overwrites the prize, so the one of the highest reached
					// level wins.
					localPrize = ((int) (global::haxe.lang.Runtime.getField_f(((object) (wasLevel) ), "hardPrize", 975679399, true)) );
				}
				
			}
			
			return ((int) (localPrize) );
		}
		
		
		/// <summary>
		/// Adds experience and returns true when the level rises. On a level-up it logs, fills
		/// energy and grants the prize of the new level in "hard". Crossing several levels at once
		/// grants only the final level's prize, once.
		/// </summary>
		public virtual bool addExp(int amount)
		{
			object __temp_stmt1713 = default(object);
			int __temp_expr1711;
			object __temp_expr1712;
			__temp_expr1712 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "exp"}));
			if (( __temp_expr1712 != default(object) )) {
				__temp_expr1711 = global::haxe.lang.Runtime.toInt(__temp_expr1712);
			}
			else {
				__temp_expr1711 = ((int) (0) );
			}
			
			__temp_stmt1713 = ((object) (__temp_expr1711) );
			int localStoreExp = ((int) (__temp_stmt1713) );
			// The level is taken before the update so the two levels can be compared.
			int localWasLevel = ((int) (this.getLevel(((int) (localStoreExp) ))) );
			int localStoreAddExp = ((int) (((int) (localStoreExp + amount) )) );
			{
				// The new total must be stored before getLevelUpPrize runs, because that method
				// reads experience from storage, not from this local.
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "exp"}), ((object) (localStoreAddExp) ));
			}
			
			int localLevel = ((int) (this.getLevel(((int) (localStoreAddExp) ))) );
			if (( localLevel > localWasLevel )) {
				{
					global::haxe.Log.trace.__hx_invoke2_o(((double) (0) ), "Level up!", ((double) (0) ), new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"addExp", "evtedor.modules.PlayerModule", "PlayerModule.hx"}, new int[]{1981972957}, new double[]{44}));
					// Energy is filled through the context's energy module before the prize is
					// added.
					this.context.modules.energy.setFullEnergy();
				}
				
				{
					// Goes through context.modules.player, so the prize is computed and added by
					// whichever PlayerModule the context holds.
					this.context.modules.player.addResource("hard", ((int) (this.context.modules.player.getLevelUpPrize()) ), ((global::evtedor.modules.ResourceChangeReason) (global::evtedor.modules.ResourceChangeReason.LevelUpBonus) ));
				}
				
				return true;
			}
			
			return false;
		}
		
		
		/// <summary>
		/// Adds amount to the stored balance; a missing balance counts as 0. There is no range
		/// check, so a negative amount lowers the balance and can take it below 0.
		/// </summary>
		public virtual void addResource(string resourceName, int amount, global::evtedor.modules.ResourceChangeReason source)
		{
			// createResourceChangeStat can give null; in that case the balance still changes but
			// no stat is recorded or pushed.
			object stats = this.context.createResourceChangeStat(((global::evtedor.modules.ResourceChangeType) (global::evtedor.modules.ResourceChangeType.Receive) ), ((global::evtedor.modules.ResourceChangeReason) (source) ));
			object __temp_stmt1717 = default(object);
			int __temp_expr1714;
			object __temp_expr1715;
			__temp_expr1715 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "resources", resourceName}));
			if (( __temp_expr1715 != default(object) )) {
				__temp_expr1714 = global::haxe.lang.Runtime.toInt(__temp_expr1715);
			}
			else {
				__temp_expr1714 = ((int) (0) );
			}
			
			__temp_stmt1717 = ((object) (__temp_expr1714) );
			int localResourceValue = ((int) (__temp_stmt1717) );
			int localResultValue = ((int) (((int) (localResourceValue + amount) )) );
			{
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "resources", resourceName}), ((object) (localResultValue) ));
			}
			
			if (( stats != null )) {
				evtedor.modules._Stats.ResourceChangeStat_Impl_.add(stats, resourceName, amount);
				// Each call pushes its own Stat change, so addResources produces one change per
				// resource.
				this.context.storage.changes.push(elravan.core.Change.Stat(stats));
			}
			
		}
		
		
		/// <summary>
		/// Spends a set of resources at once. resources maps names to amounts, spendReal defaults
		/// to false when null, and reason is passed to the stats and to the recursive hard-currency
		/// spend.
		/// </summary>
		public virtual void spendResources(object resources, global::evtedor.modules.ResourceChangeReason reason, object spendReal)
		{
			bool spendReal1 = ( (spendReal == null) ? (false) : (global::haxe.lang.Runtime.toBool(spendReal)) );
			object stats = this.context.createResourceChangeStat(((global::evtedor.modules.ResourceChangeType) (global::evtedor.modules.ResourceChangeType.Spend) ), ((global::evtedor.modules.ResourceChangeReason) (reason) ));
			// haveResources returns null when every amount is covered, otherwise an object of the
			// missing amounts.
			object have = ((object) (this.haveResources(((object) (resources) ))) );
			// When a shortfall exists, the missing amounts are converted to hard currency and
			// spent through a recursive call that may not convert again, so a hard shortfall
			// throws there. Only the part in stock is then removed. Without spendReal, a
			// shortfall throws before anything changes.
			object inStock = resources;
			if (( have != null )) {
				if (( ! (spendReal1) )) {
					throw global::haxe.lang.HaxeException.wrap("Недостаточно ресурсов");
				}
				
				object resourcesCost = this.context.modules.resourceExchange.getResourcesCost(((object) (have) ));
				this.spendResources(((object) (resourcesCost) ), ((global::evtedor.modules.ResourceChangeReason) (reason) ), ((object) (false) ));
				// Example: with resources {wood: 10} and 6 wood stored, have is {wood: 4}. The
				// hard price of 4 wood is spent first, then inStock becomes {wood: 6} and removes
				// what is left.
				inStock = global::elravan.core.CopyObject.copyObjectDynamic(resources);
				global::haxe.root.Array shortKeys = global::haxe.root.Reflect.fields(have);
				for (int i = 0; i < shortKeys.length; i++) {
					string key = global::haxe.lang.Runtime.toString(shortKeys.__get(i));
					global::haxe.root.Reflect.setField(inStock, key, global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(inStock, key)) - global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(have, key)));
				}
			}
			
			// Removal goes key by key. If a later key throws, keys handled earlier stay deducted.
			this.doRemoveResources(((object) (inStock) ), ((object) (stats) ));
			if (( stats != null )) {
				// The stat is pushed once, after every removal, so it holds the sum of all removed
				// amounts.
				this.context.storage.changes.push(elravan.core.Change.Stat(stats));
			}
			
			{
				// Adds the full requested amount of each key to achievements.resourceSpent,
				// including any part paid in hard. In the example above wood grows by 10, not 6.
				int _g = 0;
				global::haxe.root.Array arrFields = global::_DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (resources) ));
				while (( _g < arrFields.length )) {
					string key = global::haxe.lang.Runtime.toString(arrFields.__get(_g));
					 ++ _g;
					object __temp_stmt1720 = default(object);
					int __temp_expr1718;
					object __temp_expr1719;
					__temp_expr1719 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "achievements", "resourceSpent", key}));
					if (( __temp_expr1719 != default(object) )) {
						__temp_expr1718 = global::haxe.lang.Runtime.toInt(__temp_expr1719);
					}
					else {
						__temp_expr1718 = ((int) (0) );
					}
					
					__temp_stmt1720 = ((object) (__temp_expr1718) );
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "achievements", "resourceSpent", key}), ((object) (((int) (((int) (__temp_stmt1720) ) + global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (resources) ), ((string) (key) ))))) )));
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Compares each requested amount with the stored balance, where a missing balance counts
		/// as 0. Returns null when nothing is missing, and an empty request also gives null.
		/// Otherwise it returns an object that holds only the keys short of stock.
		/// </summary>
		public virtual object haveResources(object resources)
		{
			object missingResources = default(object);
			{
				int _g = 0;
				global::haxe.root.Array arrFields = global::haxe.root.Reflect.fields(((object) (resources) ));
				while (( _g < arrFields.length )) {
					string key = global::haxe.lang.Runtime.toString(arrFields.__get(_g));
					 ++ _g;
					object __temp_stmt1723 = default(object);
					int __temp_expr1721;
					object __temp_expr1722;
					__temp_expr1722 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "resources", key}));
					if (( __temp_expr1722 != default(object) )) {
						__temp_expr1721 = global::haxe.lang.Runtime.toInt(__temp_expr1722);
					}
					else {
						__temp_expr1721 = ((int) (0) );
					}
					
					__temp_stmt1723 = ((object) (__temp_expr1721) );
					// Example: requesting 10 with 6 stored gives 4, so 4 is recorded; requesting 5
					// with 6 gives -1 and nothing is recorded.
					int resourceDiff = ((int) (((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (resources) ), ((string) (key) )))) - ((int) (__temp_stmt1723) ) )) );
					if (( resourceDiff > 0 )) {
						if (( missingResources == default(object) )) {
							missingResources = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
						}
						
						global::haxe.root.Reflect.setField(((object) (missingResources) ), ((string) (key) ), ((object) (resourceDiff) ));
					}
					
				}
				
			}
			
			return ((object) (missingResources) );
		}
		
		
		/// <summary>
		/// Subtracts amount from one stored balance, where a missing balance counts as 0. Throws
		/// with the name, current balance and amount when the result would be negative, and then
		/// nothing is written or recorded.
		/// </summary>
		public virtual int removeResource(string resourceName, int amount, object stat)
		{
			object __temp_stmt1726 = default(object);
			int __temp_expr1724;
			object __temp_expr1725;
			__temp_expr1725 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "resources", resourceName}));
			if (( __temp_expr1725 != default(object) )) {
				__temp_expr1724 = global::haxe.lang.Runtime.toInt(__temp_expr1725);
			}
			else {
				__temp_expr1724 = ((int) (0) );
			}
			
			__temp_stmt1726 = ((object) (__temp_expr1724) );
			int localResourceValue = ((int) (__temp_stmt1726) );
			int localResultValue = ((int) (localResourceValue - amount) );
			if (( localResultValue < 0 )) {
				throw global::haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Not enough ", ((string) (resourceName) )), ((string) (". Have: ") )), ((string) (global::haxe.lang.Runtime.toString(((object) (localResourceValue) ))) )), ((string) (", trying to spend: ") )), global::haxe.lang.Runtime.toString(((object) (amount) ))));
			}
			
			{
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "player", "resources", resourceName}), ((object) (localResultValue) ));
			}
			
			if (( stat != null )) {
				// The stat is only added to here; pushing it into storage changes is left to the
				// caller.
				evtedor.modules._Stats.ResourceChangeStat_Impl_.add(stat, resourceName, amount);
			}
			
			// Current minus result, which always equals amount.
			return ((int) (localResourceValue - localResultValue) );
		}
		
		
		/// <summary>
		/// Calls removeResource for each key in orderedKeys order, all with the same stat; the
		/// returned amounts are ignored.
		/// </summary>
		public virtual void doRemoveResources(object resources, object stat)
		{
			global::haxe.root.Array arrFields = global::_DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (resources) ));
			{
				int _g = 0;
				while (( _g < arrFields.length )) {
					string key = global::haxe.lang.Runtime.toString(arrFields.__get(_g));
					 ++ _g;
					{
						int tmp = this.removeResource(((string) (key) ), ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (resources) ), ((string) (key) )))) ), ((object) (stat) ));
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Calls addResource for each key in orderedKeys order, all with the same reason. Each call
		/// builds and pushes its own stat.
		/// </summary>
		public virtual void addResources(object resources, global::evtedor.modules.ResourceChangeReason source)
		{
			global::haxe.root.Array arrFields = global::_DynamicObject.DynamicObject_Impl_.orderedKeys(((object) (resources) ));
			{
				int _g = 0;
				while (( _g < arrFields.length )) {
					string key = global::haxe.lang.Runtime.toString(arrFields.__get(_g));
					 ++ _g;
					{
						this.addResource(((string) (key) ), ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (resources) ), ((string) (key) )))) ), ((global::evtedor.modules.ResourceChangeReason) (source) ));
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic field assignment; only context is handled here, and other fields go to the base.
		/// </summary>
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			switch (hash) {
				case 427267567:
				{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic field read: method names return bound closures, context returns the field, and
		/// other names go to the base.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash) {
				case 956627332:
				{
					return new global::haxe.lang.Closure(this, "addResources", 956627332);
				}
				
				
				case 1618696118:
				{
					return new global::haxe.lang.Closure(this, "doRemoveResources", 1618696118);
				}
				
				
				case 1559664946:
				{
					return new global::haxe.lang.Closure(this, "removeResource", 1559664946);
				}
				
				
				case 1596323933:
				{
					return new global::haxe.lang.Closure(this, "haveResources", 1596323933);
				}
				
				
				case 1086733479:
				{
					return new global::haxe.lang.Closure(this, "spendResources", 1086733479);
				}
				
				
				case 1140626447:
				{
					return new global::haxe.lang.Closure(this, "addResource", 1140626447);
				}
				
				
				case 519970044:
				{
					return new global::haxe.lang.Closure(this, "addExp", 519970044);
				}
				
				
				case 647520969:
				{
					return new global::haxe.lang.Closure(this, "getLevelUpPrize", 647520969);
				}
				
				
				case 1379542286:
				{
					return new global::haxe.lang.Closure(this, "getLevel", 1379542286);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic call. Arguments come from dynargs by position, and methods without a result
		/// return null after the switch.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash) {
				case 956627332:
				{
					this.addResources(dynargs.__get(0), ((global::evtedor.modules.ResourceChangeReason) (dynargs.__get(1)) ));
					break;
				}
				
				
				case 1618696118:
				{
					this.doRemoveResources(dynargs.__get(0), dynargs.__get(1));
					break;
				}
				
				
				case 1559664946:
				{
					return this.removeResource(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), dynargs.__get(2));
				}
				
				
				case 1596323933:
				{
					return this.haveResources(dynargs.__get(0));
				}
				
				
				case 1086733479:
				{
					this.spendResources(dynargs.__get(0), ((global::evtedor.modules.ResourceChangeReason) (dynargs.__get(1)) ), dynargs.__get(2));
					break;
				}
				
				
				case 1140626447:
				{
					this.addResource(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), ((global::evtedor.modules.ResourceChangeReason) (dynargs.__get(2)) ));
					break;
				}
				
				
				case 519970044:
				{
					return this.addExp(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
				}
				
				
				case 647520969:
				{
					return this.getLevelUpPrize();
				}
				
				
				case 1379542286:
				{
					return this.getLevel(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Reports context as the only data field before the base class's fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}

namespace evtedor.modules
{
	/// <summary>
	/// Gives pseudo-random numbers from a seed stored at self.randomSeed. Every call advances the
	/// stored seed, so the same starting seed in storage repeats the same sequence.
	/// </summary>
	public class RandomModule : global::haxe.lang.HxObject
	{
		
		public RandomModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public RandomModule(global::evtedor.Context context)
		{
			global::evtedor.modules.RandomModule.__hx_ctor_evtedor_modules_RandomModule(this, context);
		}
		
		
		public static void __hx_ctor_evtedor_modules_RandomModule(global::evtedor.modules.RandomModule __temp_me55, global::evtedor.Context context)
		{
			__temp_me55.context = context;
		}
		
		
		public static object __hx_createEmpty()
		{
			return new global::evtedor.modules.RandomModule(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		public static object __hx_create(global::haxe.root.Array arr)
		{
			return new global::evtedor.modules.RandomModule(((global::evtedor.Context) (arr.__get(0)) ));
		}
		
		
		public global::evtedor.Context context;
		
		/// <summary>
		/// Computes (seed × 9301 + 49297) mod 233280, stores it as the new seed and returns it
		/// divided by 233280. The result is at least 0 and below 1 for non-negative seeds. Throws
		/// when no seed is stored.
		/// </summary>
		public virtual double random()
		{
			object __temp_stmt1729 = default(object);
			double __temp_expr1727;
			object __temp_expr1728;
			__temp_expr1728 = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "randomSeed"}));
			if (( __temp_expr1728 != default(object) )) {
				__temp_expr1727 = global::haxe.lang.Runtime.toDouble(__temp_expr1728);
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/RandomModule.hx:22: characters 19-62)");
			}
			
			__temp_stmt1729 = ((object) (__temp_expr1727) );
			double localSeed = ((double) (__temp_stmt1729) );
			// Example: seed 1 gives 9301 + 49297 = 58598, which is below 233280, so 58598 is
			// stored and about 0.2512 is returned.
			double res = ((double) (((double) (((double) (localSeed * ((double) (9301) ) )) + 49297)) % 233280) );
			{
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "randomSeed"}), ((object) (res) ));
			}
			
			return ((double) (res / 233280) );
		}
		
		
		/// <summary>
		/// Picks one item with chance in proportion to its integer weight. items must have a
		/// dynamic iterator() method, and it is iterated twice, so both passes must give the same
		/// items in the same order. Throws when nothing is picked, as with an empty collection.
		/// </summary>
		public virtual object weightedRandom(object items, global::haxe.lang.Function getWeightFunc)
		{
			int totalWeight = ((int) (0) );
			object __temp_iterator594 = ((object) (global::haxe.lang.Runtime.callField(((object) (items) ), "iterator", 328878574, ((global::haxe.root.Array) (default(global::haxe.root.Array)) ))) );
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(((object) (__temp_iterator594) ), "hasNext", 407283053, ((global::haxe.root.Array) (default(global::haxe.root.Array)) )))) {
				object item = global::haxe.lang.Runtime.callField(((object) (__temp_iterator594) ), "next", 1224901875, ((global::haxe.root.Array) (default(global::haxe.root.Array)) ));
				// Each weight goes through the weight function's float entry point and is cast to
				// int before it is added.
				totalWeight += ((int) (((int) (getWeightFunc.__hx_invoke1_f(((double) (0) ), ((object) (item) ))) )) );
			}
			
			object resultItem = default(object);
			int limit = ((int) (0) );
			{
				int tmp;
				double a2 = ((double) (this.random()) );
				// The cast truncates, so limit lies from 0 to totalWeight - 1 when random() is
				// below 1.
				int limit1 = ((int) (((int) ((((double) (a2) ) * totalWeight))) ));
				tmp = ((int) (limit1) );
				limit = ((int) (tmp) );
			}
			
			int counter = ((int) (0) );
			object __temp_iterator595 = ((object) (global::haxe.lang.Runtime.callField(((object) (items) ), "iterator", 328878574, ((global::haxe.root.Array) (default(global::haxe.root.Array)) ))) );
			while (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.callField(((object) (__temp_iterator595) ), "hasNext", 407283053, ((global::haxe.root.Array) (default(global::haxe.root.Array)) )))) {
				object item = ((object) (global::haxe.lang.Runtime.callField(((object) (__temp_iterator595) ), "next", 1224901875, ((global::haxe.root.Array) (default(global::haxe.root.Array)) ))) );
				// An item is kept while the running total before it is at most limit. Example:
				// weights 2 and 3 (total 5) pick the first item for limit 0 or 1 and the second
				// for 2, 3 or 4.
				if (( counter > limit )) {
					break;
				}
				
				resultItem = ((object) (item) );
				counter += ((int) (((int) (getWeightFunc.__hx_invoke1_f(((double) (0) ), ((object) (item) ))) )) );
			}
			
			if (( resultItem == null )) {
				// The throw also happens if the chosen item is itself null.
				throw global::haxe.lang.HaxeException.wrap("Не удалось получить весовой рандом, проверьте валидность передаваемых данных");
			}
			
			return ((object) (resultItem) );
		}
		
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			switch (hash) {
				case 427267567:
				{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash) {
				case 1133881658:
				{
					return new global::haxe.lang.Closure(this, "weightedRandom", 1133881658);
				}
				
				
				case 932127235:
				{
					return new global::haxe.lang.Closure(this, "random", 932127235);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash) {
				case 1133881658:
				{
					return this.weightedRandom(dynargs.__get(0), ((global::haxe.lang.Function) (dynargs.__get(1)) ));
				}
				
				
				case 932127235:
				{
					return this.random();
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
		}
		
		
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}

	}
}

namespace evtedor.modules
{	
	/// <summary>
	/// Turns amounts of a resource into a hard-currency cost by interpolating along tiers defined
	/// under resourceExchanges.&lt;name&gt;.tiers. Speed-up prices treat the remaining time as the
	/// resource "time".
	/// </summary>
	public class ResourceExchangeModule : global::haxe.lang.HxObject
	{
		
		public ResourceExchangeModule(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public ResourceExchangeModule(global::evtedor.Context context)
		{
			global::evtedor.modules.ResourceExchangeModule.__hx_ctor_evtedor_modules_ResourceExchangeModule(this, context);
		}
		
		
		public static void __hx_ctor_evtedor_modules_ResourceExchangeModule(global::evtedor.modules.ResourceExchangeModule __temp_me56, global::evtedor.Context context)
		{
			__temp_me56.context = context;
		}
		
		private static System.Collections.Generic.Dictionary<string, int> al;
		
		public static object __hx_createEmpty()
		{
			return new global::evtedor.modules.ResourceExchangeModule(((global::haxe.lang.EmptyObject) (global::haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		public static object __hx_create(global::haxe.root.Array arr)
		{
			return new global::evtedor.modules.ResourceExchangeModule(((global::evtedor.Context) (arr.__get(0)) ));
		}
		
		
		public global::evtedor.Context context;
		
		/// <summary>
		/// Returns just the "hard" number from getSpeedUpCost.
		/// </summary>
		public virtual int getSpeedUpHardCost(int remainTime)
		{
			int __temp_stmt1731 = default(int);
			int __temp_expr1730;
			object data = ((object) (this.getSpeedUpCost(((int) (remainTime) ))) );
			__temp_expr1730 = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (data) ), "hard"))) );
			__temp_stmt1731 = ((int) (__temp_expr1730) );
			return ((int) (__temp_stmt1731) );
		}
		
		
		public virtual object getSpeedUpCost(int remainTime)
		{
			// Remaining time is priced as the resource "time", so that resource's tiers must be
			// defined or this throws.
			int hardCost = ((int) (this.exchangeResource("time", ((int) (remainTime) ))) );
			return ((object) (_DynamicObject.DynamicObject_Impl_.make("hard", ((object) (hardCost) ))) );
		}
		
		
		/// <summary>
		/// Maps each delivery time, as a string key, to its hard speed-up price. Example: [60,
		/// 3600] gives {"60": p1, "3600": p2}. A repeated time writes the same key again with the
		/// same price.
		/// </summary>
		public virtual object getSpeedUpDeliveryPriceList(global::haxe.root.Array deliveryTimeList)
		{
			object result = ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) );
			{
				int _g = 0;
				while (( _g < deliveryTimeList.length )) {
					int deliveryTime = global::haxe.lang.Runtime.toInt(deliveryTimeList.__get(_g));
					 ++ _g;
					int price = ((int) (this.getSpeedUpHardCost(((int) (deliveryTime) ))) );
					global::haxe.root.Reflect.setField(((object) (result) ), ((string) (global::haxe.root.Std.@string(((object) (((int) (deliveryTime) )) )))) ,((object) (price) ));
				}
				
			}
			
			return ((object) (result) );
		}
		
		
		/// <summary>
		/// Finds the tier segment that holds amount and interpolates linearly along it, rounding
		/// the part above the lower tier up. Tiers are expected in rising order of "tier". Throws
		/// when the resource has no tiers defined.
		/// </summary>
		public virtual int exchangeResource(string resource, int amount)
		{
			global::haxe.root.Array localExchangeTiers = default(global::haxe.root.Array);
			global::haxe.root.Array __temp_stmt1734 = default(global::haxe.root.Array);
			object __temp_expr1732;
			global::haxe.root.Array __temp_expr1733;
			__temp_expr1733 = ((global::haxe.root.Array) (this.context.defs._get(new global::haxe.root.Array(new object[]{"resourceExchanges", resource, "tiers"}))) );
			if (( __temp_expr1733 != null )) {
				__temp_expr1732 = ((global::haxe.root.Array) (__temp_expr1733) );
			}
			else {
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ResourceExchangeModule.hx:27: characters 20-78)");
			}
			
			__temp_stmt1734 = ((global::haxe.root.Array) (__temp_expr1732) );
			localExchangeTiers = ((global::haxe.root.Array) (__temp_stmt1734) );
			double wasTier = ((double) (0) );
			double wasValue = ((double) (0) );
			double nextTier = ((double) (0) );
			double nextValue = ((double) (0) );
			{
				int _g = 0;
				while (( _g < localExchangeTiers.length )) {
					object tier = localExchangeTiers.__get(_g);
					 ++ _g;
					nextTier = ((double) (((int) (global::haxe.lang.Runtime.getField_f(((object) (tier) ), "tier", 1291633954, true)) )) );
					nextValue = ((double) (((int) (global::haxe.lang.Runtime.getField_f(((object) (tier) ), "value", 834174833, true)) )) );
					// Stops at the first tier above amount. "was" holds the last tier at or below
					// amount and "next" the one that stopped the loop. An amount below the first
					// tier stops at once, with "was" left at (0, 0).
					if (( amount < nextTier )) {
						break;
					}
					
					wasValue = ((double) (nextValue) );
					wasTier = ((double) (nextTier) );
				}
				
			}
			
			// Equal values mean the loop went past the last tier. The last two tiers are then
			// used, so the rate of the last segment extends beyond it. A single tier is measured
			// from (0, 0).
			if (( nextValue == wasValue )) {
				if (( localExchangeTiers.length > 1 )) {
					object tier1 = ((object) (localExchangeTiers.__get(((int) (( localExchangeTiers.length - 2 )) ))) );
					wasTier = ((double) (((int) (global::haxe.lang.Runtime.getField_f(((object) (tier1) ), "tier", 1291633954, true)) )) );
					wasValue = ((double) (((int) (global::haxe.lang.Runtime.getField_f(((object) (tier1) ), "value", 834174833, true)) )) );
				}
				else {
					wasTier = ((double) (0) );
					wasValue = ((double) (0) );
				}
				
			}
			
			int __temp_stmt1740 = default(int);
			int __temp_stmt1739 = default(int);
			double __temp_expr1735;
			// Example: tiers (0,0), (60,1), (3600,20) and amount 1800 give was (60,1) and next
			// (3600,20). 1740 × 19 = 33060, and 33060 / 3540 ≈ 9.34 rounds up to 10, so the result
			// is 11. Amount 7200 uses the same segment: 7140 × 19 / 3540 ≈ 38.3 → 39, so the
			// result is 40.
			double x = ((double) (((double) (amount - wasTier)) * ((double) (nextValue - wasValue) )) );
			__temp_expr1735 = ((double) (global::System.Math.Ceiling(((double) (((double) (x) ) / ((double) (nextTier - wasTier) )))) ));
			int __temp_expr1736 = ((int) (__temp_expr1735) );
			__temp_stmt1739 = ((int) (__temp_expr1736) );
			int value = ((int) (__temp_stmt1739) );
			double __temp_expr1737;
			// The lower tier's value plus the rounded-up part gives the result as an int.
			__temp_expr1737 = ((double) (((double) (wasValue + value)) ));
			int __temp_expr1738 = ((int) (__temp_expr1737) );
			__temp_stmt1740 = ((int) (__temp_expr1738) );
			int resultValue = ((int) (__temp_stmt1740) );
			return ((int) (resultValue) );
		}
		
		
		/// <summary>
		/// Adds up a hard-currency price for a set of resources. "hard" amounts count at face
		/// value, and every other key, "time" included, goes through exchangeResource. Returns
		/// {hard: total}, which is {hard: 0} for an empty set.
		/// </summary>
		public virtual object getResourcesCost(object cost)
		{
			int resultCost = ((int) (0) );
			{
				int _g = 0;
				global::haxe.root.Array arrFields = global::haxe.root.Reflect.fields(((object) (cost) ));
				while (( _g < arrFields.length )) {
					string fieldName = global::haxe.lang.Runtime.toString(arrFields.__get(_g));
					 ++ _g;
					int amount = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(((object) (cost) ), ((string) (fieldName) )))) );
					{
						string __temp_switchtmp599 = ((string) (fieldName) );
						if (((string) (__temp_switchtmp599) ) == ((string) ("hard") )) {
							resultCost += ((int) (amount) );
						}
						else if (((string) (__temp_switchtmp599) ) == ((string) ("time") )) {
							// This branch and the next one do the same thing, so any resource
							// other than "hard" needs tiers defined.
							resultCost += ((int) (this.exchangeResource(((string) (fieldName) ), ((int) (amount) ))) );
						}
						else {
							resultCost += ((int) (this.exchangeResource(((string) (fieldName) ), ((int) (amount) ))) );
						}
						
					}
					
				}
				
			}
			
			return ((object) (_DynamicObject.DynamicObject_Impl_.make("hard", ((object) (resultCost) ))) );
		}
		
		public override object __hx_setField(string @field, int hash, object value, bool handleProperties)
		{
			switch (hash) {
				case 427267567:
				{
					this.context = ((global::evtedor.Context) (value) );
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, value, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic field read: method names return bound closures, context returns the field, and
		/// other names go to the base.
		/// </summary>
		public override object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash) {
				case 1776927324:
				{
					return new global::haxe.lang.Closure(this, "getResourcesCost", 1776927324);
				}
				
				
				case 1473164817:
				{
					return new global::haxe.lang.Closure(this, "exchangeResource", 1473164817);
				}
				
				
				case 1693642631:
				{
					return new global::haxe.lang.Closure(this, "getSpeedUpDeliveryPriceList", 1693642631);
				}
				
				
				case 981030969:
				{
					return new global::haxe.lang.Closure(this, "getSpeedUpCost", 981030969);
				}
				
				
				case 1736796868:
				{
					return new global::haxe.lang.Closure(this, "getSpeedUpHardCost", 1736796868);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic call; arguments come from dynargs by position, and unknown names go to the base.
		/// </summary>
		public override object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash) {
				case 1776927324:
				{
					return this.getResourcesCost(dynargs.__get(0));
				}
				
				
				case 1473164817:
				{
					return this.exchangeResource(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
				}
				
				
				case 1693642631:
				{
					return this.getSpeedUpDeliveryPriceList(((global::haxe.root.Array) (dynargs.__get(0)) ));
				}
				
				
				case 981030969:
				{
					return this.getSpeedUpCost(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
				}
				
				
				case 1736796868:
				{
					return this.getSpeedUpHardCost(global::haxe.lang.Runtime.toInt(dynargs.__get(0)));
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Reports context as the only data field before the base class's fields.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}

	}
}
