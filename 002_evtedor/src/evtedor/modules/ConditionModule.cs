/*
 * Evaluates condition definitions against the player's stored state and static definitions, both
 * reached through the shared context. A condition definition is a dynamic object whose first field
 * name picks the kind of test and whose value holds its parameter. checkCondition dispatches on
 * that name, reads paths such as self.regions or self.paymentStatistic from context.storage and
 * mission, weapon-upgrade or offer records from context.defs, and returns false as soon as a test
 * fails. Helper methods answer the reusable questions: captured missions, owned upgrades, bought
 * offers, price matching and triggered tutorials. The context field must be set before any check
 * runs, and the override members expose fields and methods to the dynamic runtime by hash.
 */
namespace evtedor.modules
{
	public class ConditionModule : global::haxe.lang.HxObject
	{
		/// <summary>
		/// Source of both lookups used by every check: storage for per-player progress and defs for
		/// static definitions. It is null after the EmptyObject constructor until assigned, and any
		/// check then fails on first access.
		/// </summary>
		public Context context;

		/// <summary>
		/// Leaves context unassigned, so the instance is unusable for checks until context is set,
		/// for example through __hx_setField.
		/// </summary>
		public  ConditionModule(global::haxe.lang.EmptyObject empty)
		{
		}
	
	
		public  ConditionModule(Context context)
		{
			global::evtedor.modules.ConditionModule.__hx_ctor_evtedor_modules_ConditionModule(this, context);
		}
	
	
		/// <summary>
		/// Shared constructor body; it only stores the given context and does no validation, so a
		/// null context is accepted here and fails later on first use.
		/// </summary>
		public static   void __hx_ctor_evtedor_modules_ConditionModule(global::evtedor.modules.ConditionModule __temp_me43, Context context)
		{
			__temp_me43.context = context;
		}
	
	
		/// <summary>
		/// Runtime factory that builds an instance without running the real constructor, so context
		/// starts as null.
		/// </summary>
		public static new object __hx_createEmpty()
		{
			return new global::evtedor.modules.ConditionModule(global::haxe.lang.EmptyObject.EMPTY);
		}
	
	
		/// <summary>
		/// Runtime factory that treats the first array element as the Context and casts it; a
		/// non-Context element raises an invalid cast.
		/// </summary>
		public static new object __hx_create(global::haxe.root.Array arr)
		{
			return new global::evtedor.modules.ConditionModule((Context) arr.__get(0));
		}
	
	
		/// <summary>
		/// Only a definition whose first field is "counter" can fail here; any other kind returns
		/// true without being examined. The counter value is a minimum. eventCount 3 against
		/// counter 5 compares below zero and returns false, while 5 or 6 returns true.
		/// </summary>
		public virtual bool checkCounterCondition(object conditionDef, int eventCount)
		{
			// Only the first field of the definition is read, so a definition carrying several
			// fields is judged on whichever one the field listing returns first; an empty
			// definition has no first field to read.
			string condition = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(conditionDef).__get(0));
			switch (condition)
			{
				case "counter":
				{
					object data = global::haxe.root.Reflect.field(conditionDef, condition);
					// Uses the runtime's dynamic compare because the stored threshold is untyped;
					// a non-numeric threshold follows the runtime's comparison rules rather than a
					// C# cast.
					if (global::haxe.lang.Runtime.compare((object) eventCount, data) < 0)
					{
						return false;
					}
					break;
				}
				
				default:
				{
					break;
				}
			}
			
			return true;
		}
	
	
		/// <summary>
		/// Returns true when the condition holds or when its test is skipped. For many kinds the
		/// test only runs when checkProgress is true; other kinds are always tested. A single false
		/// inside any case ends the check. Unknown kinds throw "invalid choice", unlike
		/// checkCounterCondition, which accepts them.
		/// </summary>
		public virtual bool checkCondition(double time, object conditionDef, bool checkProgress)
		{
			// As in checkCounterCondition, the kind is the first listed field name and its value
			// is fetched with that same name in each case.
			string condition = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(conditionDef).__get(0));
			switch (condition)
			{
				// Passes when the region id is a key of self.regions. With checkProgress false,
				// regionMissing stays false, storage is never read and the case passes.
				case "captureRegion":
				{
					string regionId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					bool regionMissing = false;
					// The null check on regions sits inside this branch, so a missing regions
					// entry only throws when progress is being checked.
					if (checkProgress)
					{
						object regions = context.storage._get(new global::haxe.root.Array(new object[]{"self", "regions"}));
						if (regions == null)
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:34: characters 37-77)");
						}
						regionMissing = !global::haxe.root.Reflect.hasField(regions, regionId);
					}
					
					if (regionMissing)
					{
						return false;
					}
					break;
				}
				
				// Delegates to captureMission only when checkProgress is set; otherwise the case
				// passes without touching storage.
				case "captureMission":
				{
					string missionId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					if (checkProgress && !this.captureMission(missionId))
					{
						return false;
					}
					break;
				}
				
				// Tested regardless of checkProgress. Passes only if the weapon id is a key of
				// self.player.ownedWeapons, and throws when that object is absent.
				case "haveWeapon":
				{
					string weaponId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					object ownedWeapons = context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
					if (ownedWeapons == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:44: characters 20-72)");
					}
					
					if (!global::haxe.root.Reflect.hasField(ownedWeapons, weaponId))
					{
						return false;
					}
					break;
				}
				
				// Tested regardless of checkProgress through haveUpgrade, which throws when
				// ownedWeapons is absent.
				case "haveUpgrade":
				{
					string upgradeId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					if (!this.haveUpgrade(upgradeId))
					{
						return false;
					}
					break;
				}
				
				// Inverse of haveWeapon on the same storage path: fails when the weapon id is
				// present, and also runs whether or not checkProgress is set.
				case "haveNotWeapon":
				{
					string weaponId1 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					object ownedWeapons1 = context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
					if (ownedWeapons1 == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:54: characters 19-71)");
					}
					
					if (global::haxe.root.Reflect.hasField(ownedWeapons1, weaponId1))
					{
						return false;
					}
					break;
				}
				
				// Inverse of haveUpgrade, so it inherits haveUpgrade's logging and its exception
				// when ownedWeapons is missing.
				case "haveNotUpgrade":
				{
					string upgradeId1 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					if (this.haveUpgrade(upgradeId1))
					{
						return false;
					}
					break;
				}
				
				// Tested regardless of checkProgress; boughtOffer needs both an accepted-offer
				// entry with this id and its bought flag set.
				case "boughtOffer":
				{
					string offerId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					if (!this.boughtOffer(offerId))
					{
						return false;
					}
					break;
				}
				
				// The value here is a price object, not an id, and is matched field by field
				// against bought offers' prices in boughtOfferByPrice; skipped without
				// checkProgress.
				case "boughtOfferByPrice":
				{
					object offerPrice = global::haxe.root.Reflect.field(conditionDef, condition);
					if (checkProgress && !this.boughtOfferByPrice(offerPrice))
					{
						return false;
					}
					break;
				}
				
				// Inverse of boughtOffer, always tested; an offer that is accepted but not bought
				// still passes.
				case "didNotBuyOffer":
				{
					string offerId1 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					if (this.boughtOffer(offerId1))
					{
						return false;
					}
					break;
				}
				
				// Inverse of boughtOfferByPrice, and skipped without checkProgress, so it passes
				// whenever progress is not checked.
				case "didNotBuyOfferByPrice":
				{
					object offerPrice1 = global::haxe.root.Reflect.field(conditionDef, condition);
					if (checkProgress && this.boughtOfferByPrice(offerPrice1))
					{
						return false;
					}
					break;
				}
				
				// Storage is read even when checkProgress is false, but the result is only used
				// when it is true.
				case "selectedMission":
				{
					string missionId1 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					string selectedMissionId = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "selectedMission"})));
					bool selectedMismatch = false;
					// A missing selection counts as a mismatch, so with checkProgress true an
					// unset self.selectedMission always fails this case instead of throwing.
					if (checkProgress)
					{
						if (!string.Equals(selectedMissionId, (string) null))
						{
							selectedMismatch = !string.Equals(selectedMissionId, missionId1);
						}
						else
						{
							selectedMismatch = true;
						}
					}
					
					if (selectedMismatch)
					{
						return false;
					}
					break;
				}
				
				// Compares the stored current mission id to the required one; a null current id
				// simply differs from any non-null id and fails when checkProgress is set.
				case "currentMission":
				{
					string missionId2 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					string currentMissionId = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "currentMissionId"})));
					if (checkProgress && !string.Equals(currentMissionId, missionId2))
					{
						return false;
					}
					break;
				}
				
				// The value is a flag saying whether the current mission must be timed, judged by
				// its duration field. Current mission id and its definition must both exist or the
				// case throws, even with checkProgress false.
				case "timeMission":
				{
					object timeMission = global::haxe.root.Reflect.field(conditionDef, condition);
					string currentMissionId1 = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "currentMissionId"})));
					if (string.Equals(currentMissionId1, (string) null))
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:96: characters 39-88)");
					}
					
					object missionSettings = context.defs._get(new global::haxe.root.Array(new object[]{"missions", currentMissionId1}));
					if (missionSettings == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:97: characters 33-84)");
					}
					
					// The && operators bind before ||, so the second clause is tested even when
					// checkProgress is false. Flag true with duration 0 always fails. Flag false
					// with duration 30 fails only when checkProgress is set. Flag true with
					// duration 30 or flag false with duration 0 passes.
					if (checkProgress && !global::haxe.lang.Runtime.toBool(timeMission) && global::haxe.lang.Runtime.compare((object) (int) global::haxe.lang.Runtime.getField_f(missionSettings, "duration", 344854356, true), (object) 0) > 0
						|| global::haxe.lang.Runtime.toBool(timeMission) && (int) global::haxe.lang.Runtime.getField_f(missionSettings, "duration", 344854356, true) == 0)
					{
						return false;
					}
					break;
				}
				
				// Looks up self.periodCounters.<name>; a counter missing from storage throws, and
				// it does not fail quietly.
				case "havePeriodCounter":
				{
					string counterName = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					object periodCounter = context.storage._get(new global::haxe.root.Array(new object[]{"self", "periodCounters", counterName}));
					if (periodCounter == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:103: characters 30-84)");
					}
					
					// Passes only when the counter's count is above zero: count 0 or any negative
					// value fails, count 1 passes. This is checked whether or not checkProgress is
					// set.
					if (global::haxe.lang.Runtime.compare((object) (int) global::haxe.lang.Runtime.getField_f(periodCounter, "count", 1248019663, true), (object) 0) <= 0)
					{
						return false;
					}
					break;
				}
				
				// Delegates to haveTutorial, which requires a triggered session tutorial, only
				// when checkProgress is set.
				case "haveTutorial":
				{
					string tutorialId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					if (checkProgress && !this.haveTutorial(tutorialId))
					{
						return false;
					}
					break;
				}
				
				// Fails when the tutorial has triggered; without checkProgress it passes and
				// storage is not read.
				case "haveNotTutorial":
				{
					string tutorialId1 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					if (checkProgress && this.haveTutorial(tutorialId1))
					{
						return false;
					}
					break;
				}
				
				// The value is a flag: true requires at least one recorded payment, false requires
				// none. self.paymentStatistic must exist even when checkProgress is false, or the
				// case throws.
				case "haveAnyPayment":
				{
					object data1 = global::haxe.root.Reflect.field(conditionDef, condition);
					object paymentStatistic = context.storage._get(new global::haxe.root.Array(new object[]{"self", "paymentStatistic"}));
					if (paymentStatistic == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:119: characters 31-80)");
					}
					
					int paymentStatisticLength = global::haxe.root.Reflect.fields(paymentStatistic).length;
					// The && operators bind first, so the "must have paid" half runs even with
					// checkProgress false. Flag true with 0 entries fails; flag false with 2
					// entries fails only under checkProgress.
					if (checkProgress && !global::haxe.lang.Runtime.toBool(data1) && paymentStatisticLength > 0
						|| global::haxe.lang.Runtime.toBool(data1) && paymentStatisticLength == 0)
					{
						return false;
					}
					break;
				}
				
				// The value maps payment ids to minimum counts, and each id must meet its minimum.
				// An empty map passes. With {a: 2} and a stored count of 1 for a, 1 < 2 and the
				// case fails.
				case "havePaymentWithId":
				{
					object paymentSettings = global::haxe.root.Reflect.field(conditionDef, condition);
					int field_current = 0;
					global::haxe.root.Array field_a = global::haxe.root.Reflect.fields(paymentSettings);
					while (field_current < field_a.length)
					{
						string k = global::haxe.lang.Runtime.toString(field_a.__get(field_current));
						field_current++;
						// A payment id missing from storage counts as 0, so any positive minimum
						// for it fails rather than throwing.
						int storedCount = 0;
						object storedValue = context.storage._get(new global::haxe.root.Array(new object[]{"self", "paymentStatistic", k}));
						if (storedValue != null)
						{
							storedCount = global::haxe.lang.Runtime.toInt(storedValue);
						}
						
						if (storedCount < global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(paymentSettings, k)))
						{
							return false;
						}
					}
					break;
				}
				
				// Fails if the stored count for this payment id is above zero; a missing entry
				// counts as 0 and passes. Tested regardless of checkProgress.
				case "haveNotPayment":
				{
					string paymentId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					int storedCount1 = 0;
					object storedValue1 = context.storage._get(new global::haxe.root.Array(new object[]{"self", "paymentStatistic", paymentId}));
					if (storedValue1 != null)
					{
						storedCount1 = global::haxe.lang.Runtime.toInt(storedValue1);
					}
					
					if (storedCount1 > 0)
					{
						return false;
					}
					break;
				}
				
				// Passes when the last payment happened within settingTime of the given time, in
				// the same units as time and lastPaymentTime. A missing lastPaymentTime is treated
				// as 0.
				case "timeFromLastPaymentLess":
				{
					object settingTime = global::haxe.root.Reflect.field(conditionDef, condition);
					object oldTime = context.storage._get(new global::haxe.root.Array(new object[]{"self", "lastPaymentTime"}));
					// Replacing null with 0 lets the next test treat "never paid" the same as a
					// stored time of 0.
					if (oldTime == null)
					{
						oldTime = 0;
					}
					
					if (checkProgress)
					{
						// A last payment time of 0 always fails here. With time 1000,
						// lastPaymentTime 400 and setting 500, the gap of 600 exceeds 500 and
						// fails; a setting of 600 passes because the gap is not greater.
						if (global::haxe.lang.Runtime.eq(oldTime, (object) 0) || global::haxe.lang.Runtime.compare((object) (time - global::haxe.lang.Runtime.toDouble(oldTime)), settingTime) > 0)
						{
							return false;
						}
					}
					break;
				}
				
				// Mirror of timeFromLastPaymentLess: passes when at least settingTime has passed
				// since the last payment, and also fails when there was no payment.
				case "timeFromLastPaymentGreater":
				{
					object settingTime1 = global::haxe.root.Reflect.field(conditionDef, condition);
					object oldTime1 = context.storage._get(new global::haxe.root.Array(new object[]{"self", "lastPaymentTime"}));
					if (oldTime1 == null)
					{
						oldTime1 = 0;
					}
					
					if (checkProgress)
					{
						// With time 1000, lastPaymentTime 400 and setting 500, the gap of 600 is
						// not below 500 and passes; a setting of 700 fails. A zero or missing last
						// payment time always fails.
						if (global::haxe.lang.Runtime.eq(oldTime1, (object) 0) || global::haxe.lang.Runtime.compare((object) (time - global::haxe.lang.Runtime.toDouble(oldTime1)), settingTime1) < 0)
						{
							return false;
						}
					}
					break;
				}
				
				// Storage is only read under checkProgress, so a missing lastPlayMissionId throws
				// only then; otherwise the case passes.
				case "lastMission":
				{
					string missionId3 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					bool lastMismatch = false;
					if (checkProgress)
					{
						string missionIdFromStorage = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "lastPlayMissionId"})));
						if (string.Equals(missionIdFromStorage, (string) null))
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:153: characters 36-86)");
						}
						lastMismatch = !string.Equals(missionIdFromStorage, missionId3);
					}
					
					if (lastMismatch)
					{
						return false;
					}
					break;
				}
				
				// Unlike lastMission, the last played mission id and its definition are required
				// even with checkProgress false; their absence throws. Only the region comparison
				// depends on checkProgress.
				case "lastRegion":
				{
					string regionId1 = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					string lastMissionId = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "lastPlayMissionId"})));
					if (string.Equals(lastMissionId, (string) null))
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:158: characters 40-90)");
					}
					
					object missionSettings1 = context.defs._get(new global::haxe.root.Array(new object[]{"missions", lastMissionId}));
					if (missionSettings1 == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:159: characters 37-89)");
					}
					
					// Compares the region field of the last played mission's definition with the
					// required region id.
					if (checkProgress && !string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(missionSettings1, "region", 9224436, true)), regionId1))
					{
						return false;
					}
					break;
				}
				
				// Reads self.currentMissionState.state and throws when it is missing, even when
				// checkProgress is false; the string comparison only runs under checkProgress.
				case "missionState":
				{
					string missionState = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					string missionState1 = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "currentMissionState", "state"})));
					if (string.Equals(missionState1, (string) null))
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:165: characters 35-93)");
					}
					
					if (checkProgress && !string.Equals(missionState1, missionState))
					{
						return false;
					}
					break;
				}
				
				// Passes when any region's missions object has a key equal to the type, with no
				// regard to the mission stored under it.
				case "captureMissionByType":
				{
					string missionType = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					if (checkProgress && !this.captureMissionByType(missionType))
					{
						return false;
					}
					break;
				}
				
				// With checkProgress false neither storage value is used and the case passes.
				case "selectedMissionType":
				{
					string selectedMissionType = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					string missionId4 = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "selectedMission"})));
					if (checkProgress)
					{
						// No selected mission fails the case quietly, but a selected id without a
						// definition throws on the next step.
						if (string.Equals(missionId4, (string) null))
						{
							return false;
						}
						
						object missionSettings2 = context.defs._get(new global::haxe.root.Array(new object[]{"missions", missionId4}));
						if (missionSettings2 == null)
						{
							throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:181: characters 45-102)");
						}
						
						if (!string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(missionSettings2, "type", 1292432058, true)), selectedMissionType))
						{
							return false;
						}
					}
					break;
				}
				
				// Requires the current mission id and its definition even with checkProgress
				// false, then compares the definition's mode field only under checkProgress.
				case "currentMissionMode":
				{
					string missionMode = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(conditionDef, condition));
					string currentMissionId2 = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "currentMissionId"})));
					if (string.Equals(currentMissionId2, (string) null))
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:188: characters 39-88)");
					}
					
					object missionSettings3 = context.defs._get(new global::haxe.root.Array(new object[]{"missions", currentMissionId2}));
					if (missionSettings3 == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:189: characters 33-84)");
					}
					
					if (checkProgress && !string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(missionSettings3, "mode", 1214305123, true)), missionMode))
					{
						return false;
					}
					break;
				}
				
				// The value is a flag saying whether the current mission must have a
				// monsterHitBundlePattern. The current mission id and definition are required even
				// with checkProgress false.
				case "bigMonsterMission":
				{
					object isBigMonsterMission = global::haxe.root.Reflect.field(conditionDef, condition);
					string currentMissionId3 = global::haxe.lang.Runtime.toString(context.storage._get(new global::haxe.root.Array(new object[]{"self", "currentMissionId"})));
					if (string.Equals(currentMissionId3, (string) null))
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:195: characters 39-88)");
					}
					
					object missionSettings4 = context.defs._get(new global::haxe.root.Array(new object[]{"missions", currentMissionId3}));
					if (missionSettings4 == null)
					{
						throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:196: characters 33-84)");
					}
					
					// The && operators bind first, so the "flag true" half runs even without
					// checkProgress. A true flag with no pattern always fails. A false flag with a
					// pattern fails only under checkProgress. Matching combinations pass.
					if (checkProgress && !global::haxe.lang.Runtime.toBool(isBigMonsterMission) && !string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(missionSettings4, "monsterHitBundlePattern", 804480213, true)), (string) null)
						|| global::haxe.lang.Runtime.toBool(isBigMonsterMission) && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(missionSettings4, "monsterHitBundlePattern", 804480213, true)), (string) null))
					{
						return false;
					}
					break;
				}
				
				// Counter limits are judged by checkCounterCondition; here the value is read and
				// the case passes.
				case "counter":
				{
					object counterSettings = global::haxe.root.Reflect.field(conditionDef, condition);
					break;
				}
				
				// Any kind not listed above ends the whole check with an exception instead of a
				// false result.
				default:
				{
					throw global::haxe.lang.HaxeException.wrap("invalid choice");
				}
			}
			
			return true;
		}
	
	
		/// <summary>
		/// Scans every key of self.sessionTutorials and returns true at the first key equal to the
		/// id whose entry has hasTriggered set. A present but untriggered tutorial returns false. A
		/// missing sessionTutorials object throws.
		/// </summary>
		public virtual bool haveTutorial(string tutorialId)
		{
			object sessionTutorials = context.storage._get(new global::haxe.root.Array(new object[]{"self", "sessionTutorials"}));
			if (sessionTutorials == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:209: characters 31-80)");
			}
			
			int field_current = 0;
			global::haxe.root.Array field_a = global::haxe.root.Reflect.fields(sessionTutorials);
			while (field_current < field_a.length)
			{
				string tName = global::haxe.lang.Runtime.toString(field_a.__get(field_current));
				field_current++;
				// The key comparison runs first, so hasTriggered is only read from the matching
				// entry.
				if (string.Equals(tName, tutorialId) && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(sessionTutorials, tName), "hasTriggered", 1771786461, true)))
				{
					return true;
				}
			}
			
			return false;
		}
	
	
		/// <summary>
		/// Resolves the upgrade's type from defs.weaponUpgrades, then returns true when any owned
		/// weapon's upgrades object has that type as a key and the upgradeId stored there equals
		/// the requested id. No owned weapons gives false.
		/// </summary>
		public virtual bool haveUpgrade(string upgradeId)
		{
			object ownedWeapons = context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "ownedWeapons"}));
			if (ownedWeapons == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:220: characters 22-74)");
			}
			
			object settings = context.defs._get(new global::haxe.root.Array(new object[]{"weaponUpgrades"}));
			// If the upgrade id has no definition, upgrade is empty and reading its type inside
			// the loop follows the runtime's dynamic field rules; with no owned weapons that read
			// never happens.
			object upgrade = global::haxe.root.Reflect.field(settings, upgradeId);
			int field_current = 0;
			global::haxe.root.Array field_a = global::haxe.root.Reflect.fields(ownedWeapons);
			while (field_current < field_a.length)
			{
				string weaponKey = global::haxe.lang.Runtime.toString(field_a.__get(field_current));
				field_current++;
				// Logs each weapon key and, on the next line, that weapon's upgrades object
				// through the haxe trace on every pass before it is checked.
				global::haxe.Log.trace.__hx_invoke2_o(0d, weaponKey, 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"haveUpgrade", "evtedor.modules.ConditionModule", "ConditionModule.hx"}, new int[]{1981972957}, new double[]{224d}));
				global::haxe.Log.trace.__hx_invoke2_o(0d, global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(ownedWeapons, weaponKey), "upgrades", 1749832791, true), 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"haveUpgrade", "evtedor.modules.ConditionModule", "ConditionModule.hx"}, new int[]{1981972957}, new double[]{225d}));
				object weaponUpgradeInfo = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(ownedWeapons, weaponKey), "upgrades", 1749832791, true);
				string upgradeType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(upgrade, "type", 1292432058, true));
				// The type field is read again instead of reusing upgradeType; both reads return
				// the same field of the same definition.
				if (global::haxe.root.Reflect.hasField(weaponUpgradeInfo, upgradeType) && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(weaponUpgradeInfo, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(upgrade, "type", 1292432058, true))), "upgradeId", 1518162839, true)), upgradeId))
				{
					return true;
				}
				
				// Logged once for every owned weapon that lacks the upgrade, so a player with
				// three weapons and no match logs it three times.
				global::haxe.Log.trace.__hx_invoke2_o(0d, global::haxe.lang.Runtime.concat("doesn't have ", upgradeId), 0d, new global::haxe.lang.DynamicObject(new int[]{302979532, 1547539107, 1648581351}, new object[]{"haveUpgrade", "evtedor.modules.ConditionModule", "ConditionModule.hx"}, new int[]{1981972957}, new double[]{229d}));
			}
			
			return false;
		}
	
	
		/// <summary>
		/// Looks up the mission's type in defs.missions, then returns true when any region's
		/// missions object stores this mission id under that type key. A mission with no type, or a
		/// region without the key, does not match.
		/// </summary>
		public virtual bool captureMission(string missionId)
		{
			object regions = context.storage._get(new global::haxe.root.Array(new object[]{"self", "regions"}));
			if (regions == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:236: characters 22-62)");
			}
			
			object settings = context.defs._get(new global::haxe.root.Array(new object[]{"missions"}));
			object mission = global::haxe.root.Reflect.field(settings, missionId);
			int field_current = 0;
			global::haxe.root.Array field_a = global::haxe.root.Reflect.fields(regions);
			while (field_current < field_a.length)
			{
				string regionId = global::haxe.lang.Runtime.toString(field_a.__get(field_current));
				field_current++;
				object regionMissions = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(regions, regionId), "missions", 1621328551, true);
				// Each region's missions object is keyed by mission type and maps it to a mission
				// id, so one region can hold at most one mission per type.
				string capturedMissionId = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(regionMissions, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(mission, "type", 1292432058, true))));
				if (string.Equals(capturedMissionId, missionId))
				{
					return true;
				}
			}
			
			return false;
		}
	
	
		/// <summary>
		/// Returns true as soon as any region has a missions key equal to the target type; the
		/// stored mission ids are never compared. Empty regions give false.
		/// </summary>
		public virtual bool captureMissionByType(string targetMissionType)
		{
			object regions = context.storage._get(new global::haxe.root.Array(new object[]{"self", "regions"}));
			if (regions == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:248: characters 22-62)");
			}
			
			int field_current = 0;
			global::haxe.root.Array field_a = global::haxe.root.Reflect.fields(regions);
			while (field_current < field_a.length)
			{
				string regionId = global::haxe.lang.Runtime.toString(field_a.__get(field_current));
				field_current++;
				int field_current1 = 0;
				object regionMissions = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(regions, regionId), "missions", 1621328551, true);
				global::haxe.root.Array field_a1 = global::haxe.root.Reflect.fields(regionMissions);
				while (field_current1 < field_a1.length)
				{
					string capturedMissionType = global::haxe.lang.Runtime.toString(field_a1.__get(field_current1));
					field_current1++;
					// Keys of a region's missions object are compared as types here, the same keys
					// captureMission reads by a mission's type.
					if (string.Equals(capturedMissionType, targetMissionType))
					{
						return true;
					}
				}
			}
			
			return false;
		}
	
	
		/// <summary>
		/// Walks self.player.offers.acceptedOffers, skips entries whose bought flag is not set, and
		/// for each bought entry looks up its defId in defs.offers to get the price. Returns true
		/// at the first price that isPriceContain accepts against the target.
		/// </summary>
		public virtual bool boughtOfferByPrice(object targetPrice)
		{
			object offers = context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "offers", "acceptedOffers"}));
			if (offers == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:263: characters 29-90)");
			}
			
			object settings = context.defs._get(new global::haxe.root.Array(new object[]{"offers"}));
			int field_current = 0;
			global::haxe.root.Array field_a = global::haxe.root.Reflect.fields(offers);
			while (field_current < field_a.length)
			{
				string offerKey = global::haxe.lang.Runtime.toString(field_a.__get(field_current));
				field_current++;
				// Accepted offers that were not bought are ignored, so only completed purchases
				// can match a price.
				if (global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(offers, offerKey), "bought", 1712863787, true)))
				{
					string offerDefId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(offers, offerKey), "defId", 1461859584, true));
					object offerPrice = global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(settings, offerDefId), "price", 1217089161, true);
					if (this.isPriceContain(targetPrice, offerPrice))
					{
						return true;
					}
				}
			}
			
			return false;
		}
	
	
		/// <summary>
		/// Returns true when every currency in targetPrice appears in checkPrice with the same
		/// integer amount. Extra currencies in checkPrice are ignored, and an empty target always
		/// matches.
		/// </summary>
		public virtual bool isPriceContain(object targetPrice, object checkPrice)
		{
			int field_current = 0;
			global::haxe.root.Array field_a = global::haxe.root.Reflect.fields(targetPrice);
			while (field_current < field_a.length)
			{
				string currencyId = global::haxe.lang.Runtime.toString(field_a.__get(field_current));
				field_current++;
				// Amounts are compared after integer conversion: target {gold: 100} matches check
				// {gold: 100, gems: 5}, but fails against {gold: 99} or {gems: 100}.
				if (!global::haxe.root.Reflect.hasField(checkPrice, currencyId) || global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(checkPrice, currencyId)) != global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(targetPrice, currencyId)))
				{
					return false;
				}
			}
			
			return true;
		}
	
	
		/// <summary>
		/// True only when acceptedOffers contains the offer id and that entry's bought flag
		/// converts to true. Throws when acceptedOffers is missing.
		/// </summary>
		public virtual bool boughtOffer(string offerId)
		{
			bool expectedValue = true;
			object offers = context.storage._get(new global::haxe.root.Array(new object[]{"self", "player", "offers", "acceptedOffers"}));
			if (offers == null)
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/ConditionModule.hx:290: characters 30-91)");
			}
			
			// hasField is tested first, so the bought field is only read from an entry that
			// exists.
			return global::haxe.root.Reflect.hasField(offers, offerId) && global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(offers, offerId), "bought", 1712863787, true)) == expectedValue;
		}
	
	
		/// <summary>
		/// Writes reaching the hash of the context field replace it with a cast to Context. Every
		/// other hash, including method names, goes to the base class.
		/// </summary>
		public override object __hx_setField(string field, int hash, object value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = (Context) value;
					return value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, value, handleProperties);
				}
				
			}
			
		}
	
	
		/// <summary>
		/// Method names return a Closure bound to this instance so the dynamic runtime can call
		/// them later through __hx_invokeField; the context hash returns the field itself; anything
		/// else goes to the base class.
		/// </summary>
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 663707505:
				{
					return new global::haxe.lang.Closure(this, "boughtOffer", 663707505);
				}
				
				
				case 117508949:
				{
					return new global::haxe.lang.Closure(this, "isPriceContain", 117508949);
				}
				
				
				case 1700718017:
				{
					return new global::haxe.lang.Closure(this, "boughtOfferByPrice", 1700718017);
				}
				
				
				case 1129727287:
				{
					return new global::haxe.lang.Closure(this, "captureMissionByType", 1129727287);
				}
				
				
				case 1120261222:
				{
					return new global::haxe.lang.Closure(this, "captureMission", 1120261222);
				}
				
				
				case 860047124:
				{
					return new global::haxe.lang.Closure(this, "haveUpgrade", 860047124);
				}
				
				
				case 1107568166:
				{
					return new global::haxe.lang.Closure(this, "haveTutorial", 1107568166);
				}
				
				
				case 1659557811:
				{
					return new global::haxe.lang.Closure(this, "checkCondition", 1659557811);
				}
				
				
				case 858972135:
				{
					return new global::haxe.lang.Closure(this, "checkCounterCondition", 858972135);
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
		/// Unpacks the dynamic argument array by position and converts each argument to the
		/// method's parameter type. For example, checkCondition takes a double, the untyped
		/// definition and a bool, in that order. Unknown hashes go to the base class.
		/// </summary>
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 663707505:
				{
					return this.boughtOffer(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 117508949:
				{
					return this.isPriceContain(dynargs.__get(0), dynargs.__get(1));
				}
				
				
				case 1700718017:
				{
					return this.boughtOfferByPrice(dynargs.__get(0));
				}
				
				
				case 1129727287:
				{
					return this.captureMissionByType(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 1120261222:
				{
					return this.captureMission(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 860047124:
				{
					return this.haveUpgrade(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 1107568166:
				{
					return this.haveTutorial(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
				}
				
				
				case 1659557811:
				{
					return this.checkCondition(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), dynargs.__get(1), global::haxe.lang.Runtime.toBool(dynargs.__get(2)));
				}
				
				
				case 858972135:
				{
					return this.checkCounterCondition(dynargs.__get(0), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
		}
	
	
		/// <summary>
		/// Lists context ahead of the base class's fields, making it the only field this class adds
		/// for reflection.
		/// </summary>
		public override void __hx_getFields(global::haxe.root.Array baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
	
	
	}
}
