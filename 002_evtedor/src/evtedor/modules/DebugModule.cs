/*
 * Debug operations that rewrite the player's mission and progress state in context.storage
 * directly. setMission, prepareMission and forceBeginMission select a mission. forceBeginMission
 * first runs prepareMission and then passes null to the missions module's setCurrentMissionState.
 * resetProgress replaces the whole self subtree with a default progress document, keeping only the
 * identity, session, time-zone and options values already stored.
 */
namespace evtedor.modules
{
    public class DebugModule
    {
        private const int UserIdHash = 1106197254;
        private const int SessionNumberHash = 294139583;
        private const int TzOffsetHash = 1357535673;
        private const int OptionsHash = 1610494814;
        private const int LastMissionIdHash = 749176337;
        private const int CurrentMissionIdHash = 564076494;
        private const int RewardHash = 186260335;

        /// <summary>
        /// The starting progress document: the S1_tutor2 campaign mission in region_a, starting
        /// resources, one crossbow, three each of three consumables, and a list of tutorials.
        /// Options here are always overwritten by resetProgress.
        /// </summary>
        private const string DefaultProgressJson = "{\"options\": {\"lastCommandId\": 0,\"lastCommandTime\": 0},\"currentMissionState\":{\"state\":\"Intro\",\"usedConsumables\":[],\"earnedReward\":0,\"monsters\":[],\"monsterDeathStats\":{}},\"currentMissionType\":\"Campaign\",\"currentRegionId\":\"region_a\",\"currentMissionId\":\"S1_tutor2\",\"randomSeed\":12345,\"missionStats\": 0,\"registerDate\": 1439292650129,\"sessionNumber\": 30,\"player\":{\"exp\":0,\"energy\":{\"amount\":0,\"lastSpentTimestamp\":1425570176000},\"resources\": {\"hard\": 0,\"soft\": 1600,\"souls\" : 3},\"ownedWeapons\": {\"crossbow_r1_standart\": {\"state\":{\"stateId\": \"Ready\",\"startTime\": 0,\"endTime\": 0},\"upgrades\":{}}},\"primaryWeaponId\": \"crossbow_r1_standart\",\"consumables\": {\"time_slow\" : {\"amount\":3},\"damage_boost\" : {\"amount\":3},\"extra_vision\" : {\"amount\":3},\"save_progress\" : {\"amount\":0}},\"acceptedOffers\": {},\"currentOffers\": {},\"offers\":{\"acceptedOffers\":{},\"offerDefsByType\":{},\"sessionOffers\":{},\"currentOffers\":{}},\"extraEnergy\": 0,\"achievements\":{\"achievedLevels\":{},\"notifyAchievement\": false,\"monsterDeathsByType\": {},\"missionCompletedByType\": {},\"resourceReceived\": {},\"resourceGift\": {},\"resourceSpent\": {},\"totalDamage\": 0},\"statsInfo\":{\"lastOpenedRegion\":\"region_a\",\"lastOpenedBossMission\":\"\",\"finishedMissionAmt\":0,\"finishedContractAmt\":0,\"premiumWeaponBought\":0,\"lastPremiumWeaponBought\":\"\",\"lastPremiumWeaponUsed\":\"\"}},\"regions\":{\"region_a\":{\"defId\":\"region_a\",\"missions\":{\"Campaign\":\"S1_tutor2\"}}},\"nextDailyBonusId\":\"daily_bonus_01\",\"collectiveMissionsFriends\":{},\"tutorials\":[\"tutorial_baseControl_01\",\"tutorial_timeMission\",\"tutorial_bigMonster\",\"tutorial_hostage\",\"tutorial_consumables_extra_vision\",\"tutorial_slowmoKill\"]}";

        public Context context;

        public DebugModule(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Writes the id without checking it against context.defs.missions.
        /// </summary>
        public virtual void setMission(string mission)
        {
            context.storage._set(path("self", "currentMissionId"), mission);
        }

        public virtual void forceBeginMission(string missionType, string regionId)
        {
            prepareMission(missionType, regionId);
            context.modules.missions.setCurrentMissionState(null);
        }

        public virtual void resetProgress(double time)
        {
            // userId, sessionNumber, tzOffset and options must all be present, or this throws
            // before anything is written, so a failed reset leaves storage unchanged. The time
            // argument is not read.
            string userId = haxe.lang.Runtime.toString(context.storage._get(path("self", "userId"))); if (userId == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/DebugModule.hx:23: characters 24-63)");
            object sessionNumber = context.storage._get(path("self", "sessionNumber")); if (sessionNumber == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/DebugModule.hx:24: characters 33-79)");
            object tzOffset = context.storage._get(path("self", "tzOffset")); if (tzOffset == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/DebugModule.hx:25: characters 26-67)");
            object options = context.storage._get(path("self", "options")); if (options == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/DebugModule.hx:26: characters 25-65)");
            // The JSON is parsed again on every call, so each reset stores a new object tree
            // rather than one shared between calls.
            object progress = new haxe.format.JsonParser(DefaultProgressJson).parseRec();
            haxe.lang.Runtime.setField(progress, "userId", UserIdHash, userId);
            haxe.lang.Runtime.setField(progress, "sessionNumber", SessionNumberHash, sessionNumber);
            haxe.lang.Runtime.setField(progress, "tzOffset", TzOffsetHash, tzOffset);
            haxe.lang.Runtime.setField(progress, "options", OptionsHash, options);
            // lastMissionId starts equal to the default currentMissionId, S1_tutor2.
            haxe.lang.Runtime.setField(progress, "lastMissionId", LastMissionIdHash, haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(progress, "currentMissionId", CurrentMissionIdHash, true)));
            // Replaces the entire self subtree, so any field not in the defaults or in the four
            // copied values is dropped.
            context.storage._set(path("self"), progress);
        }

        /// <summary>
        /// Resolves the mission id from self.regions[regionId].missions[missionType]. Example:
        /// region_a with Campaign gives S1_tutor2 in the default progress. It then collects that
        /// mission's reward through the missions module.
        /// </summary>
        public virtual void prepareMission(string missionType, string regionId)
        {
            // Type and region are stored before the lookup, so they stay changed even if the
            // region has no mission of that type and the lookup throws.
            context.storage._set(path("self", "currentMissionType"), missionType);
            context.storage._set(path("self", "currentRegionId"), regionId);
            trace("Current region: " + regionId + " mission type: " + missionType, "prepareMission", 86);
            string missionId = haxe.lang.Runtime.toString(context.storage._get(path("self", "regions", regionId, "missions", missionType))); if (missionId == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/DebugModule.hx:89: characters 38-54)");
            trace("Current missionId: " + missionId, "prepareMission", 89);
            context.storage._set(path("self", "currentMissionId"), missionId);
            // Reads back the id just written and uses that stored value for the defs lookup.
            string currentId = haxe.lang.Runtime.toString(context.storage._get(path("self", "currentMissionId"))); if (currentId == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/DebugModule.hx:93: characters 51-100)");
            object currentMissionDef = context.defs._get(path("missions", currentId)); if (currentMissionDef == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/DebugModule.hx:94: characters 52-69)");
            // The reward field of defs.missions[currentId] is passed as is. A mission definition
            // that is missing throws before any reward is collected.
            context.modules.missions.collectReward(haxe.lang.Runtime.getField(currentMissionDef, "reward", RewardHash, true));
        }

        /// <summary>
        /// Wraps the keys in the Array form that storage and defs take as a nested path.
        /// </summary>
        private static haxe.root.Array path(params object[] keys)
        {
            return new haxe.root.Array(keys);
        }

        /// <summary>
        /// Builds a position-info object from the method name, the class and file names and the
        /// given line number, then passes it with the message to haxe.Log.trace.
        /// </summary>
        private static void trace(object message, string methodName, int lineNumber)
        {
            object posInfos = new haxe.lang.DynamicObject(new int[] { 302979532, 1547539107, 1648581351 }, new object[] { methodName, "evtedor.modules.DebugModule", "DebugModule.hx" }, new int[] { 1981972957 }, new double[] { lineNumber });
            haxe.Log.trace.__hx_invoke2_o(0d, message, 0d, posInfos);
        }
    }
}
