/*
 * Tracks player achievement progress and award claims, keeping all state in context.storage and
 * reading level and achievement definitions from context.defs. The record methods
 * (addMonsterDeathStats, addMissionStats, storeGiftAchievement) append kill or mission bitmasks,
 * or add gift amounts, under self/player/achievements. processAchievements then walks the defined
 * achievement levels and lets the category processors reduce that data to one progress number per
 * level. updatePlayerAchievements writes that number into the achievedLevels entry. claimAward
 * later checks that a reached level is unclaimed, grants its reward through the player or
 * consumables module and records the level as claimed. The __hx_ methods expose the context field
 * and all twelve public methods by name hash.
 */
namespace evtedor.modules
{
	/// <summary>
	/// Holds no state of its own except context. Every read and write of achievement data goes
	/// through context.storage paths, so two instances sharing one Context see the same data.
	/// </summary>
	public class AchievementsModule : haxe.lang.HxObject
	{
		/// <summary>
		/// Builds an instance without setting context. __hx_createEmpty uses it, and the Context
		/// constructor chains to it before assigning the field.
		/// </summary>
		public AchievementsModule(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// Normal entry point: chains to the empty constructor, then sets context through the
		/// static helper.
		/// </summary>
		public AchievementsModule(evtedor.Context context) : this(haxe.lang.EmptyObject.EMPTY)
		{
			global::evtedor.modules.AchievementsModule.__hx_ctor_evtedor_modules_AchievementsModule(this, context);
		}
		
		
		/// <summary>
		/// Only stores the context reference. Nothing here checks for null, so a null context fails
		/// later, on the first storage or defs access.
		/// </summary>
		public static   void __hx_ctor_evtedor_modules_AchievementsModule(global::evtedor.modules.AchievementsModule __temp_me42, evtedor.Context context)
		{
			__temp_me42.context = context;
		}
		
		
		/// <summary>
		/// Returns an instance whose context is unset. Callers must assign context, for example
		/// through __hx_setField, before any method runs.
		/// </summary>
		public static new object __hx_createEmpty()
		{
			return new global::evtedor.modules.AchievementsModule(haxe.lang.EmptyObject.EMPTY);
		}
		
		
		/// <summary>
		/// Expects the Context at index 0 of arr. The cast throws if that element is some other
		/// type.
		/// </summary>
		public static new object __hx_create(haxe.root.Array arr)
		{
			return new global::evtedor.modules.AchievementsModule(((global::evtedor.Context) (arr.__get(0)) ));
		}
		
		
		/// <summary>
		/// Gives access to defs, storage and the player, consumables, missions and weapons modules.
		/// The methods here read all of them through this field.
		/// </summary>
		public  evtedor.Context context;
		
		/// <summary>
		/// Re-evaluates every achievement level that is not yet reached. specificType narrows which
		/// processors run. Null, or a name not in the switch, runs all six, and each processor
		/// returns early unless the achievement's own type is one it handles.
		/// </summary>
		public virtual void processAchievements(string specificType)
		{
			// Each value in achDefs is one level of one achievement. The code reads the fields
			// achievementId and level from it, and the processors read further fields such as
			// targetCount.
			object achDefs = context.defs._get(new haxe.root.Array<object>(new object[]{"achievementLevels"}));
			// A missing achievedLevels object stops the pass before any processing. The record
			// methods and updatePlayerAchievements write below this same path.
			object playerAchievements = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "achievedLevels"}));
			if (( playerAchievements == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:20: characters 26-93)");
			}
			{
				// Levels are visited in orderedKeys order. If level 1 of an achievement comes
				// before level 2, a single pass can raise the entry through both.
				global::haxe.root.Array _g = global::_DynamicObject.DynamicObject_Impl_.orderedKeys(achDefs);
				int _g1 = 0;
				while (( _g1 < _g.length ))
				{
					string key = global::haxe.lang.Runtime.toString(_g.__get(_g1));
					 ++ _g1;
					object achLevel = global::haxe.root.Reflect.field(achDefs, key);
					string achievementId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(achLevel, "achievementId", 398539306, true));
					// An achievement with no entry first gets a fresh record with progress 0 and
					// level 0. updatePlayerAchievements creates it, so the level read on the next
					// line has something to compare.
					if ( ! (global::haxe.root.Reflect.hasField(playerAchievements, achievementId)) )
					{
						this.updatePlayerAchievements(playerAchievements, achLevel, 0);
					}
					// Skips levels already reached. For example, a stored level of 2 skips the
					// defs for levels 1 and 2 and leaves level 3 to be processed.
					if (( global::haxe.lang.Runtime.compare(((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(playerAchievements, achievementId), "level", 1919096196, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(achLevel, "level", 1919096196, true)) )) >= 0 ))
					{
						continue;
					}
					if (( specificType != null ))
					{
						// The case labels are event kinds, not achievement types. A "Monster"
						// event runs processMonsterStats, which then counts both Monster and
						// MonsterSingleMission achievements by their own definition type.
						switch (specificType)
						{
							case "Monster":
							case "MonsterSingleMission":
							{
								this.processMonsterStats(playerAchievements, achievementId, achLevel);
								break;
							}
							
							
							case "ProgressWeapon":
							{
								this.processWeapon(playerAchievements, achievementId, achLevel);
								break;
							}
							
							
							case "ProgressMission":
							{
								this.processMissionStats(playerAchievements, achievementId, achLevel);
								break;
							}
							
							
							case "ProgressRegion":
							{
								this.processRegion(playerAchievements, achievementId, achLevel);
								break;
							}
							
							
							case "ProgressLevel":
							case "ProgressDamage":
							{
								this.processOther(playerAchievements, achievementId, achLevel);
								break;
							}
							
							
							case "ResourceSpend":
							case "PriestessResourceGive":
							case "PriestessResourceReceive":
							{
								this.processResources(playerAchievements, achievementId, achLevel);
								break;
							}
							
							
							// An unrecognised event name falls back to the full set of processors,
							// the same as the null case below.
							default:
							{
								this.processMonsterStats(playerAchievements, achievementId, achLevel);
								this.processWeapon(playerAchievements, achievementId, achLevel);
								this.processMissionStats(playerAchievements, achievementId, achLevel);
								this.processRegion(playerAchievements, achievementId, achLevel);
								this.processOther(playerAchievements, achievementId, achLevel);
								this.processResources(playerAchievements, achievementId, achLevel);
								break;
							}
							
						}
					}
					else
					{
						this.processMonsterStats(playerAchievements, achievementId, achLevel);
						this.processWeapon(playerAchievements, achievementId, achLevel);
						this.processMissionStats(playerAchievements, achievementId, achLevel);
						this.processRegion(playerAchievements, achievementId, achLevel);
						this.processOther(playerAchievements, achievementId, achLevel);
						this.processResources(playerAchievements, achievementId, achLevel);
					}
				}
			}
		}
		
		
		/// <summary>
		/// Grants the reward for one reached level. It throws in each of these cases: storage is
		/// missing, the achievement has no entry, levelNum is below 1, the level def is missing,
		/// the level was already claimed, or the level is not yet reached. Nothing is written in
		/// any of these cases.
		/// </summary>
		public virtual void claimAward(string achievementId, int levelNum)
		{
			object playerAchievements = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "achievedLevels"}));
			if (( playerAchievements == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:67: characters 29-96)");
			}
			if ( ! (global::haxe.root.Reflect.hasField(playerAchievements, achievementId)) )
			{
				throw haxe.lang.HaxeException.wrap(( "" + global::haxe.lang.Runtime.concat(achievementId, " not found in achievedLevels") ));
			}
			if ( levelNum < 1 )
			{
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("cannot claim award for level ", global::haxe.lang.Runtime.toString(levelNum)));
			}
			// Works on a copy of the definitions, so nothing done to def below can change the
			// shared defs.
			object achDefs = global::elravan.core.CopyObject.copyObjectDynamic(context.defs._get(new haxe.root.Array<object>(new object[]{"achievementLevels"})));
			// Level defs are keyed as achievementId, an underscore, then the level number. For
			// "kills" and levelNum 3 the key is "kills_3".
			string achLevelKey = global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat(achievementId, "_"), global::haxe.lang.Runtime.toString(levelNum));
			if ( ! (global::haxe.root.Reflect.hasField(achDefs, achLevelKey)) )
			{
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("level with id = ", achLevelKey), " not found"));
			}
			object def = global::haxe.root.Reflect.field(achDefs, achLevelKey);
			// Copies the stored entry, so pushing to claimed changes only the copy until the _set
			// at the end writes it back.
			object playerLevel = global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.field(playerAchievements, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(def, "achievementId", 398539306, true))));
			if ( ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(playerLevel, "claimed", 1659936475, true)) ).indexOf(levelNum, default(object)) >= 0 )
			{
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("already claimed award for ", achievementId));
			}
			// The stored level must be at least the level named in the def. A stored level of 2
			// can claim levels 1 and 2, but not 3.
			if ( ((int) (global::haxe.lang.Runtime.getField_f(playerLevel, "level", 1919096196, true)) ) < ((int) (global::haxe.lang.Runtime.getField_f(def, "level", 1919096196, true)) ) )
			{
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("level with id = ", achLevelKey), " not reached"));
			}
			object rewardFields = global::haxe.lang.Runtime.getField(def, "reward", 186260335, true);
			// Only the first field name in the reward object picks the route. The whole reward
			// object, with all its fields, is still handed to the chosen module.
			string rewardName = global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(def, "reward", 186260335, true)).__get(0));
			// The reward is granted before claimed is written. If addResources or addConsumables
			// throws, the level stays unclaimed.
			switch (rewardName)
			{
				case "hard":
				case "souls":
				case "soft":
				{
					// Currency rewards carry an AchievementCollect reason tagged with the
					// achievement id.
					this.context.modules.player.addResources(rewardFields, ResourceChangeReason.AchievementCollect(achievementId));
					break;
				}
				
				
				case "extra_vision":
				case "damage_boost":
				case "save_progress":
				case "time_slow":
				{
					this.context.modules.consumables.addConsumables(rewardFields);
					break;
				}
				
				
				// Any other reward name throws after the earlier checks have passed. No reward is
				// granted and no claim is stored.
				default:
				{
					throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("wrong reward type ", rewardName));
				}
				
			}
			if ( ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(playerLevel, "claimed", 1659936475, true)) ).indexOf(levelNum, default(object)) < 0 )
			{
				((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(playerLevel, "claimed", 1659936475, true)) ).push(levelNum);
			}
			// Replaces the whole entry at achievedLevels/achievementId with the updated copy.
			this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "achievedLevels", achievementId}), playerLevel);
		}
		
		
		/// <summary>
		/// Counts recorded monster kills that match this level. monsterPattern comes from the level
		/// def and targetStats from the achievement def. Monster types read the lifetime store,
		/// MonsterSingleMission types read the current mission's store, and any other type returns
		/// without writing.
		/// </summary>
		public virtual void processMonsterStats(object achievedLevels, string achievementId, object level)
		{
			object achievementDefinitions = context.defs._get(new haxe.root.Array<object>(new object[]{"achievements", achievementId}));
			if (( achievementDefinitions == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:107: characters 26-78)");
			}
			object monsterDeathStats;
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(achievementDefinitions, "type", 1292432058, true)))
			{
				case "Monster":
				{
					monsterDeathStats = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "monsterDeathsByType"}));
					if (( monsterDeathStats == null ))
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:111: characters 16-88)");
					}
					break;
				}
				
				
				case "MonsterSingleMission":
				{
					monsterDeathStats = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "currentMissionState", "monsterDeathStats"}));
					if (( monsterDeathStats == null ))
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:113: characters 16-86)");
					}
					break;
				}
				
				
				default:
				{
					return;
				}
				
			}
			int totalResult = 0;
			string monsterPattern = null;
			// A level without monsterPattern throws, which aborts the whole processAchievements
			// pass, not only this achievement.
			if (global::haxe.root.Reflect.hasField(level, "monsterPattern"))
			{
				monsterPattern = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "monsterPattern", 2024403286, true));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"monsterPattern\" is missing");
			}
			int targetStats = 0;
			if (global::haxe.root.Reflect.hasField(achievementDefinitions, "targetStats"))
			{
				targetStats = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(achievementDefinitions, "targetStats", 342052110, true));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"targetStats\" is missing");
			}
			{
				global::haxe.root.Array _g = global::haxe.root.Reflect.fields(monsterDeathStats);
				int _g1 = 0;
				while (( _g1 < _g.length ))
				{
					string monsterName = global::haxe.lang.Runtime.toString(_g.__get(_g1));
					 ++ _g1;
					// Whether a stored monster name matches the level's pattern is decided by the
					// missions module.
					if ( this.context.modules.missions.matchPattern(monsterPattern, monsterName) )
					{
						{
							global::haxe.root.Array _g2 = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(monsterDeathStats, monsterName)) );
							int _g3 = 0;
							while (( _g3 < _g2.length ))
							{
								int statsBitMask = global::haxe.lang.Runtime.toInt(_g2.__get(_g3));
								 ++ _g3;
								// A kill counts only if its mask holds every bit of targetStats.
								// With targetStats 6, a mask of 7 counts (7 & 6 = 6) and a mask of
								// 5 does not (5 & 6 = 4). A targetStats of 0 counts every kill of
								// the matching monsters.
								if ( ( ( statsBitMask & targetStats ) == targetStats ) )
								{
									 ++ totalResult;
								}
							}
						}
					}
				}
			}
			// Passes the count even when it is 0 or unchanged. updatePlayerAchievements decides
			// whether anything is written.
			this.updatePlayerAchievements(achievedLevels, level, totalResult);
		}
		
		
		/// <summary>
		/// Counts completed missions whose stat mask holds all bits of targetStats, for
		/// ProgressMission achievements only. The level's missionType picks which mission-type
		/// lists are scanned.
		/// </summary>
		public virtual void processMissionStats(object achievedLevels, string achievementId, object level)
		{
			object achievementDefinitions = context.defs._get(new haxe.root.Array<object>(new object[]{"achievements", achievementId}));
			if (( achievementDefinitions == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:131: characters 26-78)");
			}
			// Checks the achievement's own type, because processAchievements can call this method
			// for unrelated achievements.
			if ( ! (global::haxe.lang.Runtime.eq(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(achievementDefinitions, "type", 1292432058, true)), ("ProgressMission"))) )
			{
				return;
			}
			object missionCompletedByType = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "missionCompletedByType"}));
			if (( missionCompletedByType == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:135: characters 23-98)");
			}
			int totalResult = 0;
			int targetStats = 0;
			if (global::haxe.root.Reflect.hasField(achievementDefinitions, "targetStats"))
			{
				targetStats = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(achievementDefinitions, "targetStats", 342052110, true));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"targetStats\" is missing");
			}
			string missionType = null;
			if (global::haxe.root.Reflect.hasField(level, "missionType"))
			{
				missionType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "missionType", 792392998, true));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"missionType\" is missing");
			}
			// A missionType of "-" scans every mission type. Any other value scans only the list
			// stored under that exact key.
			bool anyMissionType = global::haxe.lang.Runtime.eq(missionType, ("-"));
			{
				global::haxe.root.Array _g = global::haxe.root.Reflect.fields(missionCompletedByType);
				int _g1 = 0;
				while (( _g1 < _g.length ))
				{
					string achievementMissionType = global::haxe.lang.Runtime.toString(_g.__get(_g1));
					 ++ _g1;
					if ( ( anyMissionType || global::haxe.lang.Runtime.eq(missionType, achievementMissionType) ) )
					{
						{
							global::haxe.root.Array _g2 = ((global::haxe.root.Array) (global::haxe.root.Reflect.field(missionCompletedByType, achievementMissionType)) );
							int _g3 = 0;
							while (( _g3 < _g2.length ))
							{
								int achievementMissionStatMask = global::haxe.lang.Runtime.toInt(_g2.__get(_g3));
								 ++ _g3;
								// Same all-bits test as for monster kills. With targetStats 1, the
								// masks [1, 3, 2] give a count of 2.
								if ( ( ( achievementMissionStatMask & targetStats ) == targetStats ) )
								{
									 ++ totalResult;
								}
							}
						}
					}
				}
			}
			this.updatePlayerAchievements(achievedLevels, level, totalResult);
		}
		
		
		/// <summary>
		/// Uses one stored total per resource name as progress. ResourceSpend reads resourceSpent,
		/// PriestessResourceGive reads resourceGift and PriestessResourceReceive reads
		/// resourceReceived.
		/// </summary>
		public virtual void processResources(object achievedLevels, string achievementId, object level)
		{
			object achievementDefinitions = context.defs._get(new haxe.root.Array<object>(new object[]{"achievements", achievementId}));
			if (( achievementDefinitions == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:154: characters 26-78)");
			}
			object achieved;
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(achievementDefinitions, "type", 1292432058, true)))
			{
				case "ResourceSpend":
				{
					achieved = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "resourceSpent"}));
					if (( achieved == null ))
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:158: characters 20-86)");
					}
					break;
				}
				
				
				case "PriestessResourceGive":
				{
					achieved = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "resourceGift"}));
					if (( achieved == null ))
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:160: characters 20-85)");
					}
					break;
				}
				
				
				case "PriestessResourceReceive":
				{
					achieved = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "resourceReceived"}));
					if (( achieved == null ))
					{
						throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:162: characters 20-89)");
					}
					break;
				}
				
				
				// Other achievement types are left to the other processors.
				default:
				{
					return;
				}
				
			}
			string resourceType;
			if (global::haxe.root.Reflect.hasField(level, "resourceType"))
			{
				resourceType = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "resourceType", 342620840, true));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"resourceType\" is missing");
			}
			// A resourceType of "-" ends here, so the level's entry gets no update from this
			// method.
			if (global::haxe.lang.Runtime.eq(resourceType, ("-")))
			{
				return;
			}
			string resourceType1;
			if (global::haxe.root.Reflect.hasField(level, "resourceType"))
			{
				resourceType1 = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "resourceType", 342620840, true));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"resourceType\" is missing");
			}
			// Energy (gifts) and the currencies (spending) are accepted here. Any other name
			// throws, which stops the whole processAchievements pass.
			switch (resourceType1)
			{
				case "Energy":
				case "hard":
				case "soft":
				case "souls":
				{
					break;
				}
				
				
				default:
				{
					throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat("invalid resourceType: ", resourceType1));
				}
				
			}
			int totalResult = 0;
			string key;
			if (global::haxe.root.Reflect.hasField(level, "resourceType"))
			{
				key = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "resourceType", 342620840, true));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"resourceType\" is missing");
			}
			// A resource with no stored total gives progress 0. A stored non-integer value is
			// converted by Runtime.toInt.
			if (global::haxe.root.Reflect.hasField(achieved, key))
			{
				totalResult = global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(achieved, key));
			}
			this.updatePlayerAchievements(achievedLevels, level, totalResult);
		}
		
		
		/// <summary>
		/// Progress for ProgressRegion achievements is the number of keys under self/regions minus
		/// one, never below zero. For example, 3 regions give 2, while 1 or 0 regions give 0.
		/// </summary>
		public virtual void processRegion(object achievedLevels, string achievementId, object level)
		{
			object achievementDefinitions = context.defs._get(new haxe.root.Array<object>(new object[]{"achievements", achievementId}));
			if (( achievementDefinitions == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:185: characters 26-78)");
			}
			if ( ! (global::haxe.lang.Runtime.eq(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(achievementDefinitions, "type", 1292432058, true)), ("ProgressRegion"))) )
			{
				return;
			}
			object regions = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "regions"}));
			if (( regions == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:189: characters 32-72)");
			}
			double totalResult = global::System.Math.Max(( (double) (global::haxe.root.Reflect.fields(regions).length - 1) ), 0.0);
			this.updatePlayerAchievements(achievedLevels, level, ((int) (totalResult) ));
		}
		
		
		/// <summary>
		/// Progress for ProgressLevel is the player level that the player module computes from
		/// stored exp. Progress for ProgressDamage is the stored totalDamage. A missing value
		/// counts as 0.
		/// </summary>
		public virtual void processOther(object achievedLevels, string achievementId, object level)
		{
			object achievementDefinitions = context.defs._get(new haxe.root.Array<object>(new object[]{"achievements", achievementId}));
			if (( achievementDefinitions == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:194: characters 26-78)");
			}
			object achieved;
			switch (global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(achievementDefinitions, "type", 1292432058, true)))
			{
				case "ProgressLevel":
				{
					int v = default(int);
					object playerExp = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "exp"}));
					if (( playerExp != null ))
					{
						v = global::haxe.lang.Runtime.toInt(playerExp);
					}
					else
					{
						v = 0;
					}
					// A missing exp is passed to getLevel as 0, so progress is whatever getLevel
					// returns for zero exp.
					achieved = this.context.modules.player.getLevel(v);
					break;
				}
				
				
				case "ProgressDamage":
				{
					object v1 = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "totalDamage"}));
					if (( v1 != null ))
					{
						achieved = v1;
					}
					else
					{
						achieved = 0;
					}
					break;
				}
				
				
				default:
				{
					return;
				}
				
			}
			this.updatePlayerAchievements(achievedLevels, level, global::haxe.lang.Runtime.toInt(achieved));
		}
		
		
		/// <summary>
		/// Handles ProgressWeapon achievements. When the level names a weapon that exists in the
		/// weapons defs, that one weapon is checked. Otherwise the weapons of the level's
		/// weaponGroup are checked. The progress written is simply the level's targetCount, so the
		/// level counts as reached.
		/// </summary>
		public virtual void processWeapon(object achievedLevels, string achievementId, object level)
		{
			object achievementDefinitions = context.defs._get(new haxe.root.Array<object>(new object[]{"achievements", achievementId}));
			if (( achievementDefinitions == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:209: characters 26-78)");
			}
			if ( ! (global::haxe.lang.Runtime.eq(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(achievementDefinitions, "type", 1292432058, true)), ("ProgressWeapon"))) )
			{
				return;
			}
			// The weapons defs are read without a null check. Each weapon def is read for its
			// group field.
			object weapons = context.defs._get(new haxe.root.Array<object>(new object[]{"weapons"}));
			bool allUpgraded = false;
			bool weaponDefined = default(bool);
			if (global::haxe.root.Reflect.hasField(level, "weaponName"))
			{
				weaponDefined = global::haxe.root.Reflect.hasField(weapons, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "weaponName", 1692848967, true)));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"weaponName\" is missing");
			}
			// A weaponName that is not a key of weapons falls through to the group branch below,
			// which then needs a weaponGroup field.
			if (weaponDefined)
			{
				string weaponName = default(string);
				if (global::haxe.root.Reflect.hasField(level, "weaponName"))
				{
					weaponName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "weaponName", 1692848967, true));
				}
				else
				{
					throw haxe.lang.HaxeException.wrap("Field \"weaponName\" is missing");
				}
				if (context.modules.weapons.isMaximumUpgraded(weaponName))
				{
					int targetCount = 0;
					if (global::haxe.root.Reflect.hasField(level, "targetCount"))
					{
						targetCount = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(level, "targetCount", 1522211774, true));
					}
					else
					{
						throw haxe.lang.HaxeException.wrap("Field \"targetCount\" is missing");
					}
					// When the weapon is not fully upgraded, nothing is written and the level
					// stays unreached.
					this.updatePlayerAchievements(achievedLevels, level, targetCount);
				}
			}
			else
			{
				{
					// weaponGroup is read inside the loop. With an empty weapons object, a missing
					// weaponGroup does not throw.
					global::haxe.root.Array _g = global::haxe.root.Reflect.fields(weapons);
					int _g1 = 0;
					while (( _g1 < _g.length ))
					{
						string weaponName1 = global::haxe.lang.Runtime.toString(_g.__get(_g1));
						 ++ _g1;
						string weaponGroup = default(string);
						if (global::haxe.root.Reflect.hasField(level, "weaponGroup"))
						{
							weaponGroup = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "weaponGroup", 1753362115, true));
						}
						else
						{
							throw haxe.lang.HaxeException.wrap("Field \"weaponGroup\" is missing");
						}
						if (global::haxe.lang.Runtime.eq(weaponGroup, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.root.Reflect.field(weapons, weaponName1), "group", 435467071, true))))
						{
							// allUpgraded becomes true as soon as one weapon in the group reports
							// maximum upgrade, and it stays true for the rest of the loop.
							allUpgraded = ( allUpgraded || context.modules.weapons.isMaximumUpgraded(weaponName1) );
						}
					}
				}
				if (allUpgraded)
				{
					int targetCount1 = 0;
					if (global::haxe.root.Reflect.hasField(level, "targetCount"))
					{
						targetCount1 = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(level, "targetCount", 1522211774, true));
					}
					else
					{
						throw haxe.lang.HaxeException.wrap("Field \"targetCount\" is missing");
					}
					this.updatePlayerAchievements(achievedLevels, level, targetCount1);
				}
			}
		}
		
		
		/// <summary>
		/// Records one kill of monsterName with its stat bitmask in two places: the lifetime store
		/// and the current mission's store. Both parent objects must already exist, or the method
		/// throws before writing anything.
		/// </summary>
		public virtual void addMonsterDeathStats(string monsterName, int statsBitMask)
		{
			object monsterStats = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "monsterDeathsByType"}));
			if (( monsterStats == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:238: characters 25-97)");
			}
			object missionMonsterStats = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "currentMissionState", "monsterDeathStats"}));
			if (( missionMonsterStats == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:239: characters 49-119)");
			}
			global::haxe.root.Array newStats = new haxe.root.Array<object>();
			global::haxe.root.Array newMissionStats = new haxe.root.Array<object>();
			// Existing lists are copied before the push, so the stored arrays are replaced through
			// _set instead of being changed in place.
			if (global::haxe.root.Reflect.hasField(missionMonsterStats, monsterName))
			{
				newMissionStats = ((global::haxe.root.Array) (global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.field(missionMonsterStats, monsterName))) );
			}
			if (global::haxe.root.Reflect.hasField(monsterStats, monsterName))
			{
				newStats = ((global::haxe.root.Array) (global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.field(monsterStats, monsterName))) );
			}
			// Duplicate masks are kept. Each kill adds one element, and the count processors count
			// every element.
			newStats.push(statsBitMask);
			newMissionStats.push(statsBitMask);
			this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "monsterDeathsByType", monsterName}), newStats);
			this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "currentMissionState", "monsterDeathStats", monsterName}), newMissionStats);
		}
		
		
		/// <summary>
		/// Writes the achievedLevels entry for one level def and one progress value. A missing
		/// entry is replaced by a fresh record. An existing entry is copied, given the new target
		/// and progress, and raised to the def's level when progress reaches targetCount.
		/// </summary>
		public virtual void updatePlayerAchievements(object achievedLevels, object level, int progress)
		{
			int targetProgress = 0;
			if (global::haxe.root.Reflect.hasField(level, "targetCount"))
			{
				targetProgress = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(level, "targetCount", 1522211774, true));
			}
			else
			{
				throw haxe.lang.HaxeException.wrap("Field \"targetCount\" is missing");
			}
			// Fresh record: empty gain and claimed arrays, progress set to the given value, target
			// set to targetCount, level 0. It is stored as-is, so even progress at or above the
			// target leaves level 0 until a later call.
			object currentNewLevel = new haxe.lang.DynamicObject(new int[]{1147072639, 1659936475}, new object[]{new haxe.root.Array<object>(), new haxe.root.Array<object>()}, new int[]{103479213, 116192081, 1919096196}, new double[]{progress, targetProgress, 0});
			// An entry that is present but null is treated like a missing one and gets the fresh
			// record.
			if (( global::haxe.root.Reflect.hasField(achievedLevels, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "achievementId", 398539306, true))) && ! (global::haxe.lang.Runtime.eq(global::haxe.root.Reflect.field(achievedLevels, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "achievementId", 398539306, true))), default(object))) ))
			{
				// Unchanged progress below the target writes nothing. This also means a changed
				// targetCount alone does not update the stored target. Progress that already meets
				// this level's target still raises the level, so one pass can cross several levels.
				if (( ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.root.Reflect.field(achievedLevels, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "achievementId", 398539306, true))), "progress", 103479213, true)) ) == progress && progress < targetProgress ))
				{
					return;
				}
				// Copying keeps claimed and the other existing fields, and leaves the caller's
				// achievedLevels object untouched.
				currentNewLevel = global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.field(achievedLevels, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "achievementId", 398539306, true))));
				global::haxe.lang.Runtime.setField_f(currentNewLevel, "target", 116192081, ((double) (targetProgress) ));
				global::haxe.lang.Runtime.setField_f(currentNewLevel, "progress", 103479213, ((double) (progress) ));
				// A progress value that is lower than before is still stored. Progress is
				// overwritten, not maximised.
				if ( progress >= targetProgress )
				{
					// Sets level to this def's level, not to the highest level seen. For example,
					// with stored level 1, a level-2 def with target 5 and progress 5 gives level
					// 2 and adds 2 to gain.
					global::haxe.lang.Runtime.setField_f(currentNewLevel, "level", 1919096196, ((double) (((int) (global::haxe.lang.Runtime.getField_f(level, "level", 1919096196, true)) )) ));
					if (( ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(currentNewLevel, "gain", 1147072639, true)) ).indexOf(((int) (global::haxe.lang.Runtime.getField_f(level, "level", 1919096196, true)) ), default(object)) < 0 ))
					{
						((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(currentNewLevel, "gain", 1147072639, true)) ).push(((int) (global::haxe.lang.Runtime.getField_f(level, "level", 1919096196, true)) ));
					}
				}
			}
			// Every path that does not return early writes the entry back, keyed by the def's
			// achievementId.
			this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "achievedLevels", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(level, "achievementId", 398539306, true))}), currentNewLevel);
		}
		
		
		/// <summary>
		/// Adds gifted or received amounts to the per-resource totals that processResources reads.
		/// Only "Energy" is recorded; any other productType returns without a write.
		/// </summary>
		public virtual void storeGiftAchievement(string productType, int amount, bool isIncoming)
		{
			if (global::haxe.lang.Runtime.eq(productType, ("Energy")))
			{
				if (isIncoming)
				{
					int v = default(int);
					object playerReceived = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "resourceReceived", productType}));
					if (( playerReceived != null ))
					{
						v = global::haxe.lang.Runtime.toInt(playerReceived);
					}
					else
					{
						v = 0;
					}
					// A missing total starts from 0. For example, receiving 5 twice stores 10. A
					// negative amount lowers the total.
					this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "resourceReceived", productType}), ( v + amount ));
				}
				else
				{
					int v1 = default(int);
					object playerGave = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "resourceGift", productType}));
					if (( playerGave != null ))
					{
						v1 = global::haxe.lang.Runtime.toInt(playerGave);
					}
					else
					{
						v1 = 0;
					}
					this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "resourceGift", productType}), ( v1 + amount ));
				}
			}
		}
		
		
		/// <summary>
		/// Appends one completed mission's stat mask to the list for missionType, which
		/// processMissionStats later scans. The list is created on the first call for a type, and
		/// the parent object must already exist.
		/// </summary>
		public virtual void addMissionStats(string missionType, int statsBitMask)
		{
			object missionCompletedByType = context.storage._get(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "missionCompletedByType"}));
			if (( missionCompletedByType == null ))
			{
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/AchievementsModule.hx:293: characters 23-98)");
			}
			global::haxe.root.Array newStats = new haxe.root.Array<object>();
			if (global::haxe.root.Reflect.hasField(missionCompletedByType, missionType))
			{
				newStats = ((global::haxe.root.Array) (global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.field(missionCompletedByType, missionType))) );
			}
			newStats.push(statsBitMask);
			this.context.storage._set(new haxe.root.Array<object>(new object[]{"self", "player", "achievements", "missionCompletedByType", missionType}), newStats);
		}
		
		
		/// <summary>
		/// Only the context hash is handled here. Any other hash goes to the base class, and the
		/// assigned value is returned.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object @value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((evtedor.Context) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(@field, hash, @value, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Methods come back as Closure objects bound to this instance. The context hash returns
		/// the field itself, and unknown hashes go to the base class.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 334167540:
				{
					return new haxe.lang.Closure(this, "addMissionStats", 334167540);
				}
				
				
				case 743110526:
				{
					return new haxe.lang.Closure(this, "storeGiftAchievement", 743110526);
				}
				
				
				case 1093781134:
				{
					return new haxe.lang.Closure(this, "updatePlayerAchievements", 1093781134);
				}
				
				
				case 427380644:
				{
					return new haxe.lang.Closure(this, "addMonsterDeathStats", 427380644);
				}
				
				
				case 1387702955:
				{
					return new haxe.lang.Closure(this, "processWeapon", 1387702955);
				}
				
				
				case 506135009:
				{
					return new haxe.lang.Closure(this, "processOther", 506135009);
				}
				
				
				case 1457509571:
				{
					return new haxe.lang.Closure(this, "processRegion", 1457509571);
				}
				
				
				case 1897844598:
				{
					return new haxe.lang.Closure(this, "processResources", 1897844598);
				}
				
				
				case 467266370:
				{
					return new haxe.lang.Closure(this, "processMissionStats", 467266370);
				}
				
				
				case 1314770100:
				{
					return new haxe.lang.Closure(this, "processMonsterStats", 1314770100);
				}
				
				
				case 1710491137:
				{
					return new haxe.lang.Closure(this, "claimAward", 1710491137);
				}
				
				
				case 346683955:
				{
					return new haxe.lang.Closure(this, "processAchievements", 346683955);
				}
				
				
				case 427267567:
				{
					return context;
				}
				
				
				default:
				{
					return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
		}
		
		
		/// <summary>
		/// Unpacks dynargs by position, converting each argument with Runtime.toString, toInt or
		/// toBool where the method needs it. Fewer arguments than a method expects make __get
		/// return values that may not convert.
		/// </summary>
		public override   object __hx_invokeField(string @field, int hash, haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 334167540:
				{
					this.addMissionStats(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					break;
				}
				
				
				case 743110526:
				{
					this.storeGiftAchievement(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)), global::haxe.lang.Runtime.toBool(dynargs.__get(2)));
					break;
				}
				
				
				case 1093781134:
				{
					this.updatePlayerAchievements(dynargs.__get(0), dynargs.__get(1), global::haxe.lang.Runtime.toInt(dynargs.__get(2)));
					break;
				}
				
				
				case 427380644:
				{
					this.addMonsterDeathStats(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					break;
				}
				
				
				case 1387702955:
				{
					this.processWeapon(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), dynargs.__get(2));
					break;
				}
				
				
				case 506135009:
				{
					this.processOther(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), dynargs.__get(2));
					break;
				}
				
				
				case 1457509571:
				{
					this.processRegion(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), dynargs.__get(2));
					break;
				}
				
				
				case 1897844598:
				{
					this.processResources(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), dynargs.__get(2));
					break;
				}
				
				
				case 467266370:
				{
					this.processMissionStats(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), dynargs.__get(2));
					break;
				}
				
				
				case 1314770100:
				{
					this.processMonsterStats(dynargs.__get(0), global::haxe.lang.Runtime.toString(dynargs.__get(1)), dynargs.__get(2));
					break;
				}
				
				
				case 1710491137:
				{
					this.claimAward(global::haxe.lang.Runtime.toString(dynargs.__get(0)), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
					break;
				}
				
				
				case 346683955:
				{
					this.processAchievements(global::haxe.lang.Runtime.toString(dynargs.__get(0)));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(@field, hash, dynargs);
				}
				
			}
			// Every method dispatched above returns void, so a dynamic call always gets back the
			// default object.
			return default(object);
		}
		
		
		/// <summary>
		/// Adds the one declared field before the base class appends its own names.
		/// </summary>
		public override   void __hx_getFields(haxe.root.Array<string> baseArr)
		{
			baseArr.push("context");
			{
				base.__hx_getFields(baseArr);
			}
		}
		
	}
}
