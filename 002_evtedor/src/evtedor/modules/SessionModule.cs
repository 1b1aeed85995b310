/*
 * Prepares a player's stored state at the start of each session. It writes defaults for keys that
 * are missing under "self" in context.storage and resets per-session data. initializeSession first
 * lets the offers module set up, then fills absent values one by one and rebuilds sessionTutorials
 * from the stored tutorials list. Last, it runs period counters and achievements over the prepared
 * state. Storage is addressed by arrays of keys, and most steps write only when a read returns
 * null, so later sessions keep earlier values while sessionNumber grows by one each time. The
 * remaining members let the Haxe runtime create the object and reach context and initializeSession
 * by field hash.
 */
namespace evtedor.modules {
	public class SessionModule : haxe.lang.HxObject {
		
		/// <summary>
		/// Used by __hx_createEmpty; context stays null until it is assigned, for example through
		/// __hx_setField.
		/// </summary>
		public   SessionModule(haxe.lang.EmptyObject empty) {
		}
		
		
		public   SessionModule(evtedor.Context context) {
			global::evtedor.modules.SessionModule.__hx_ctor_evtedor_modules_SessionModule(this, context);
		}
		
		
		/// <summary>
		/// Shared constructor body; it only stores the context from which every later call reads
		/// storage, defs and modules.
		/// </summary>
		public static   void __hx_ctor_evtedor_modules_SessionModule(evtedor.modules.SessionModule __temp_me57, evtedor.Context context) {
			__temp_me57.context = context;
		}
		
		
		public static new object __hx_createEmpty() {
			return new global::evtedor.modules.SessionModule(((haxe.lang.EmptyObject) (haxe.lang.EmptyObject.EMPTY) ));
		}
		
		
		/// <summary>
		/// The first element of the runtime argument array must be an evtedor.Context; any other
		/// type makes the cast throw.
		/// </summary>
		public static new object __hx_create(global::haxe.root.Array arr) {
			return new global::evtedor.modules.SessionModule(((global::evtedor.Context) (arr.__get(0)) ));
		}
		
		
		public   evtedor.Context context;
		
		/// <summary>
		/// tzOffset is stored only when none is saved yet, so a later session's offset never
		/// replaces the first one. A HaxeException is thrown if currentMissionId is null while
		/// lastMissionId or lastPlayMissionId is unset, or if nextDailyBonusId is null. These ids
		/// must therefore already be in storage before the first call.
		/// </summary>
		public virtual   void initializeSession(double time, int tzOffset) {
			// Offers are set up before any of the storage defaults below are written.
			this.context.modules.offers.initializeOffersForSession(time);
			bool hasTzOffset = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tzOffset"})) != default(object) );
			if (!( hasTzOffset )) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tzOffset"}), ((object) (tzOffset) ));
			}
			object temp = default(object);
			// A missing counter counts as 0, so the first session stores 1, the next stores 2, and
			// so on.
			object storedSessionNumber = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "sessionNumber"}));
			if (( storedSessionNumber != default(object) )) {
				temp = storedSessionNumber;
			}
			else {
				temp = ((object) (0) );
			}
			int sessionNum = global::haxe.lang.Runtime.toInt(temp);
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "sessionNumber"}), ((object) (( sessionNum + 1 )) ));
			bool hasNextDailyBonusTime = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "nextDailyBonusTime"})) != default(object) );
			if (!( hasNextDailyBonusTime )) {
				double nextDailyBonusTime = 0.0;
				{
					evtedor.modules.TimeZoneModule timeZone = this.context.modules.timeZone;
					// The period and the update offset come from defs commonVariables, read
					// through the time-zone module's context.
					int dailyBonusPeriod = global::haxe.lang.Runtime.toInt(timeZone.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "dailyBonusPeriod"})));
					// Rounds time down to the start of its period, then adds one period and the
					// update offset. For example, time 100000, period 86400 and update time 3600
					// give 100000 - 13600 = 86400, floor(86400.5) = 86400, then 86400 + 86400 +
					// 3600 = 176400.
					nextDailyBonusTime = ( ( ( global::System.Math.Floor(( ( time - (time % dailyBonusPeriod) ) + 0.5 )) + dailyBonusPeriod ) + global::haxe.lang.Runtime.toInt(timeZone.context.defs._get(new global::haxe.root.Array(new object[]{"commonVariables", "dailyBonusUpdateTime"}))) ) );
				}
				double nextDailyBonus = nextDailyBonusTime;
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "nextDailyBonusTime"}), ((object) (nextDailyBonus) ));
			}
			bool hasIncomings = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "incomings"})) != default(object) );
			if (!( hasIncomings )) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "incomings"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			}
			bool hasNextResetGiftTime = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "nextResetGiftTime"})) != default(object) );
			if (!( hasNextResetGiftTime )) {
				// resetCounter is called with the session time only while nextResetGiftTime is
				// absent; the wish counter below follows the same rule.
				this.context.modules.gifts.resetCounter(time);
			}
			bool hasNextResetWishTime = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "nextResetWishTime"})) != default(object) );
			if (!( hasNextResetWishTime )) {
				this.context.modules.wishes.resetCounter(time);
			}
			// When lastMissionId is unset it is copied from currentMissionId; a null
			// currentMissionId throws instead of writing anything.
			bool lastMissionMissing = ( global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "lastMissionId"}))) == default(string) );
			if (lastMissionMissing) {
				string lastMissionId = default(string);
				string currentMissionId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "currentMissionId"})));
				if (currentMissionId != default(string)) {
					lastMissionId = currentMissionId;
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/SessionModule.hx:41: characters 32-81)");
				}
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "lastMissionId"}), ((object) (lastMissionId) ));
			}
			// lastPlayMissionId is seeded the same way, from the same currentMissionId.
			bool lastPlayMissionMissing = ( global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "lastPlayMissionId"}))) == default(string) );
			if (lastPlayMissionMissing) {
				string lastPlayMissionId = default(string);
				string currentMissionId1 = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "currentMissionId"})));
				if (currentMissionId1 != default(string)) {
					lastPlayMissionId = currentMissionId1;
				}
				else {
					throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/SessionModule.hx:47: characters 35-84)");
				}
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "lastPlayMissionId"}), ((object) (lastPlayMissionId) ));
			}
			object dailyBonusDefMap = this.context.defs._get(new global::haxe.root.Array(new object[]{"dailyBonuses"}));
			bool hasDailyBonusDef = false;
			string nextDailyBonusId = default(string);
			// nextDailyBonusId must already be stored; a null value throws before defs
			// dailyBonuses is consulted.
			string storedDailyBonusId = global::haxe.lang.Runtime.toString(this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "nextDailyBonusId"})));
			if (storedDailyBonusId != default(string)) {
				nextDailyBonusId = storedDailyBonusId;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/SessionModule.hx:51: characters 32-81)");
			}
			string defId = nextDailyBonusId;
			hasDailyBonusDef = global::haxe.root.Reflect.hasField(dailyBonusDefMap, defId);
			// An id that is no longer a key of defs dailyBonuses is replaced by the first key that
			// Reflect.fields lists, so a removed definition falls back to another one.
			if (!( hasDailyBonusDef )) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "nextDailyBonusId"}), global::haxe.root.Reflect.fields(dailyBonusDefMap).__get(0));
			}
			bool hasTutorials = ( ((global::haxe.root.Array) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorials"})))) != null );
			if (!( hasTutorials )) {
				// An absent tutorials list becomes an empty array, so the read below finds a
				// value.
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "tutorials"}), ((object) (new global::haxe.root.Array()) ));
			}
			global::haxe.root.Array tutorials = null;
			global::haxe.root.Array storedTutorials = ((global::haxe.root.Array) (this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "tutorials"}))) );
			if (storedTutorials != null) {
				tutorials = storedTutorials;
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/SessionModule.hx:59: characters 24-66)");
			}
			// sessionTutorials is rebuilt on every session, so whatever the last session left is
			// dropped before the loop below fills it.
			this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "sessionTutorials"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			{
				int i = 0;
				int count = tutorials.length;
				while (( i < count )) {
					int index = i++;
					string tutorialId = global::haxe.lang.Runtime.toString(tutorials.__get(index));
					// Each id gets an entry whose baseId is the id itself and whose hasTriggered
					// is false. For example, tutorials ["intro","shop"] gives {intro: {baseId
					// "intro", hasTriggered false}, shop: {baseId "shop", hasTriggered false}}.
					this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "sessionTutorials", tutorialId}), ((object) (new global::haxe.lang.DynamicObject(new int[]{1428688460, 1771786461}, new object[]{tutorialId, false}, new int[]{}, new double[]{})) ));
				}
			}
			bool hasMissionPassCount = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "missionPassCount"})) != default(object) );
			if (!( hasMissionPassCount )) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "missionPassCount"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			}
			bool hasPaymentStatistic = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "paymentStatistic"})) != default(object) );
			if (!( hasPaymentStatistic )) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "paymentStatistic"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			}
			bool hasBoughtPacks = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "boughtPacks"})) != default(object) );
			if (!( hasBoughtPacks )) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "boughtPacks"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			}
			// Period counters and achievements run only after all the defaults above are in
			// storage.
			this.context.modules.periodCounters.initializePeriodCounters(time);
			// A null type runs every achievement processor.
			this.context.modules.achievements.processAchievements(default(string));
			bool hasCurrentMissionState = ( this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "currentMissionState"})) != default(object) );
			// An existing mission state is rewound: state goes back to "Intro", and used
			// consumables, earned reward and monster death stats are cleared, while the other
			// fields of that object are kept.
			if (hasCurrentMissionState) {
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "currentMissionState", "state"}), ((object) (((string) ("Intro") )) ));
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "currentMissionState", "usedConsumables"}), ((object) (new global::haxe.root.Array()) ));
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "currentMissionState", "earnedReward"}), ((object) (0) ));
				this.context.storage._set(new global::haxe.root.Array(new object[]{"self", "currentMissionState", "monsterDeathStats"}), ((object) (new global::haxe.lang.DynamicObject(new int[]{}, new object[]{}, new int[]{}, new double[]{})) ));
			}
		}
		
		
		/// <summary>
		/// Runtime field writes: the hash handled here is the one for context, and any other field
		/// goes to the base class.
		/// </summary>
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
		
		
		/// <summary>
		/// Runtime field reads: the initializeSession hash returns a Closure bound to this
		/// instance, the context hash returns the field, and other hashes go to the base class.
		/// </summary>
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			switch (hash) {
				case 1495914470:
				{
					return new global::haxe.lang.Closure(this, "initializeSession", 1495914470);
				}
				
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
		
		
		/// <summary>
		/// Dynamic calls to initializeSession convert the first argument to double and the second
		/// to int, and the call returns null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs) {
			switch (hash) {
				case 1495914470:
				{
					this.initializeSession(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					break;
				}
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		/// <summary>
		/// Adds this class's one field name before the base class appends its own.
		/// </summary>
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
