namespace evtedor.modules
{
    /// <summary>
    /// The hunt itself: which mission the player is on, its state from intro to complete or
    /// failed, kills and earnings, and the progress of each region. A region holds, per mission
    /// type, the mission the player plays next (its missions map), or "__LastMission__" when that
    /// line is done; completing a mission moves it on to the def's nextMissionId.
    /// </summary>
    public class MissionsModule : haxe.lang.HxObject
    {
        public const string LastMissionId = "__LastMission__";

        public Context context;

        public MissionsModule(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// Starts the region's current mission of that type: spends its energyCost, then gives it a
        /// fresh state in Intro holding the ids of the monsters the client placed.
        /// </summary>
        public virtual void beginMission(double time, string missionType, string regionId, object monsters)
        {
            string missionId = haxe.lang.Runtime.toString(context.storage._get(path("self", "regions", regionId, "missions", missionType)));
            if (missionId == null || missionId == LastMissionId) throw haxe.lang.HaxeException.wrap("Error: no " + missionType + " mission in region " + regionId);
            object def = missionDef(missionId);
            context.modules.energy.spent(time, intField(def, "energyCost"));
            context.storage._set(path("self", "currentMissionType"), missionType);
            context.storage._set(path("self", "currentRegionId"), regionId);
            context.storage._set(path("self", "currentMissionId"), missionId);
            context.storage._set(path("self", "lastPlayMissionId"), missionId);
            object state = newMissionState();
            haxe.root.Reflect.setField(state, "monsters", monsters == null ? new haxe.root.Array<object>() : haxe.root.Reflect.fields(monsters));
            setCurrentMissionState(state);
            string weaponId = haxe.lang.Runtime.toString(context.storage._get(path("self", "player", "primaryWeaponId")));
            if (!string.IsNullOrEmpty(weaponId) && context.modules.weapons.isWeaponPremium(weaponId))
            {
                context.storage._set(path("self", "player", "statsInfo", "lastPremiumWeaponUsed"), weaponId);
            }
        }

        /// <summary>
        /// Plays the same mission again from the start, paying its energy again.
        /// </summary>
        public virtual void restartMission(double time, string missionType, string regionId, object monsters)
        {
            beginMission(time, missionType, regionId, monsters);
        }

        /// <summary>
        /// null gives a fresh state: Intro, no consumables used, nothing earned or killed.
        /// </summary>
        public virtual void setCurrentMissionState(object state)
        {
            context.storage._set(path("self", "currentMissionState"), state ?? newMissionState());
        }

        public virtual void startIntro()
        {
            setState("Intro");
        }

        public virtual void finishIntro()
        {
            setState("InProgress");
        }

        /// <summary>
        /// Counts a kill while the mission is in progress (later kills are ignored): the body
        /// part's rewardForKill in soft, the kill's stats bitmask under the monster's bundle, the
        /// damage. A mission that is not endless completes at killsToComplete kills.
        /// </summary>
        public virtual void onMonsterDeath(double time, string monsterId, string bundleName, string bodyPart, int statsMask, int damage)
        {
            if (state() != "InProgress") return;
            object rewards = haxe.root.Reflect.field(context.defs._get(path("monsterBodyPartValues")), "rewardForKill");
            object reward = rewards == null ? null : haxe.root.Reflect.field(rewards, bodyPart);
            int amount = reward == null ? 0 : haxe.lang.Runtime.toInt(reward);
            context.storage._set(path("self", "currentMissionState", "earnedReward"), getEarnedReward() + amount);
            context.modules.player.addResource("soft", amount, ResourceChangeReason.MissionReward);
            context.modules.achievements.addMonsterDeathStats(bundleName, statsMask);
            object totalDamage = context.storage._get(path("self", "player", "achievements", "totalDamage"));
            context.storage._set(path("self", "player", "achievements", "totalDamage"), (totalDamage == null ? 0 : haxe.lang.Runtime.toInt(totalDamage)) + damage);
            object def = missionDef(currentMissionId());
            if (!util.MissionUtils.isEndless(haxe.lang.Runtime.toString(haxe.root.Reflect.field(def, "mode"))) && canCompleteMission())
            {
                complete();
            }
        }

        /// <summary>
        /// A monster that gets away fails the mission.
        /// </summary>
        public virtual void onMonsterEscape(double time, string monsterId)
        {
            if (state() == "InProgress") fail();
        }

        public virtual void onPlayerDeath(double time)
        {
            if (state() == "InProgress") fail();
        }

        /// <summary>
        /// When the time is up the mission is complete if it has its kills (an endless mission is
        /// won by lasting), and failed otherwise.
        /// </summary>
        public virtual void onTimeElapsed(double time)
        {
            if (state() != "InProgress") return;
            if (canCompleteMission()) complete();
            else fail();
        }

        /// <summary>
        /// Goes on with a failed mission after a save_progress: kills and earnings are kept and
        /// the mission returns to its intro.
        /// </summary>
        public virtual void continueMission()
        {
            if (state() != "Failed") throw haxe.lang.HaxeException.wrap("Error: mission to continue is not failed");
            setState("Intro");
        }

        public virtual bool canCompleteMission()
        {
            return getKillsCount() >= intField(missionDef(currentMissionId()), "killsToComplete");
        }

        public virtual void forceCompleteMission(double time)
        {
            complete();
        }

        /// <summary>
        /// Records a finished mission (its stats bitmask, pass count, totals) and moves its region
        /// on to the next mission; a mission of another region opens that region, marked new. Only
        /// the region's current mission moves it on, so a second call for the same mission does
        /// nothing.
        /// </summary>
        public virtual void nextMission(double time, int stats)
        {
            string missionId = currentMissionId();
            string missionType = haxe.lang.Runtime.toString(context.storage._get(path("self", "currentMissionType")));
            string regionId = haxe.lang.Runtime.toString(context.storage._get(path("self", "currentRegionId")));
            if (haxe.lang.Runtime.toString(context.storage._get(path("self", "regions", regionId, "missions", missionType))) != missionId) return;
            context.storage._set(path("self", "lastMissionId"), missionId);
            context.storage._set(path("self", "missionStats"), stats);
            context.modules.achievements.addMissionStats(missionType, stats);
            increment(path("self", "missionPassCount", missionId));
            increment(path("self", "player", "statsInfo", "finishedMissionAmt"));
            if (missionType == "ContractA" || missionType == "ContractB") increment(path("self", "player", "statsInfo", "finishedContractAmt"));
            string nextId = haxe.lang.Runtime.toString(haxe.root.Reflect.field(missionDef(missionId), "nextMissionId"));
            if (nextId == null)
            {
                context.storage._set(path("self", "regions", regionId, "missions", missionType), LastMissionId);
                return;
            }
            object nextDef = missionDef(nextId);
            string nextRegionId = haxe.lang.Runtime.toString(haxe.root.Reflect.field(nextDef, "region"));
            string nextType = haxe.lang.Runtime.toString(haxe.root.Reflect.field(nextDef, "type"));
            if (nextRegionId != regionId || nextType != missionType)
            {
                context.storage._set(path("self", "regions", regionId, "missions", missionType), LastMissionId);
            }
            if (context.storage._get(path("self", "regions", nextRegionId)) == null)
            {
                object region = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
                haxe.root.Reflect.setField(region, "defId", nextRegionId);
                haxe.root.Reflect.setField(region, "missions", new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]));
                haxe.root.Reflect.setField(region, "isNew", true);
                context.storage._set(path("self", "regions", nextRegionId), region);
            }
            context.storage._set(path("self", "regions", nextRegionId, "missions", nextType), nextId);
            if (nextType == "Boss") context.storage._set(path("self", "player", "statsInfo", "lastOpenedBossMission"), nextId);
        }

        public virtual void selectMission(string missionId)
        {
            context.storage._set(path("self", "selectedMission"), missionId);
        }

        /// <summary>
        /// True when the region is open and still has a mission of that type to play.
        /// </summary>
        public virtual bool isMissionAvailable(string missionType, string regionId)
        {
            string missionId = haxe.lang.Runtime.toString(context.storage._get(path("self", "regions", regionId, "missions", missionType)));
            return missionId != null && missionId != LastMissionId;
        }

        /// <summary>
        /// The player has seen the new region: it is no longer new and is the last one opened.
        /// </summary>
        public virtual void openNewRegion(string regionId)
        {
            if (context.storage._get(path("self", "regions", regionId)) == null) throw haxe.lang.HaxeException.wrap("Error: region " + regionId + " is not open");
            context.storage._set(path("self", "regions", regionId, "isNew"), false);
            context.storage._set(path("self", "player", "statsInfo", "lastOpenedRegion"), regionId);
        }

        /// <summary>
        /// Pays out a mission reward (RewardValue): resources, consumables and a weapon, each
        /// optional. A null reward pays nothing.
        /// </summary>
        public virtual void collectReward(object reward)
        {
            if (reward == null) return;
            object resources = haxe.root.Reflect.field(reward, "resources");
            if (resources != null) context.modules.player.addResources(resources, ResourceChangeReason.MissionReward);
            object consumables = haxe.root.Reflect.field(reward, "consumables");
            if (consumables != null) context.modules.consumables.addConsumables(consumables);
            object weaponId = haxe.root.Reflect.field(reward, "weaponId");
            if (weaponId != null) context.modules.weapons.getWeaponPresent(haxe.lang.Runtime.toString(weaponId));
        }

        /// <summary>
        /// Matches target against pattern, where "*" stands for any run of characters (none
        /// included) and every other character for itself, case-sensitively: "wolf_*" matches
        /// "wolf_grey" and "wolf_", not "bear_wolf_".
        /// </summary>
        public virtual bool matchPattern(string pattern, string target)
        {
            if (pattern == null || target == null) return false;
            int p = 0, t = 0, star = -1, mark = 0;
            while (t < target.Length)
            {
                if (p < pattern.Length && pattern[p] == '*')
                {
                    star = p++;
                    mark = t;
                }
                else if (p < pattern.Length && pattern[p] == target[t])
                {
                    p++;
                    t++;
                }
                else if (star >= 0)
                {
                    p = star + 1;
                    t = ++mark;
                }
                else
                {
                    return false;
                }
            }
            while (p < pattern.Length && pattern[p] == '*') p++;
            return p == pattern.Length;
        }

        /// <summary>
        /// Asks a friend for help on a collective mission; the friend receives a requestHelp
        /// service carrying the mission queue id and this player's id.
        /// </summary>
        public virtual void sendHelpRequest(double time, string userId, string missionQueueId)
        {
            string myId = haxe.lang.Runtime.toString(context.storage._get(path("self", "userId")));
            context.storage.changes.push(elravan.core.Change.CreateService("requestHelp", "user", userId, new haxe.lang.DynamicObject(new int[] { 984898784, 1106197254 }, new object[] { missionQueueId, myId }, new int[0], new double[0])));
        }

        /// <summary>
        /// Kills in the current mission, over all monsters.
        /// </summary>
        public virtual int getKillsCount()
        {
            object stats = context.storage._get(path("self", "currentMissionState", "monsterDeathStats"));
            int kills = 0;
            if (stats == null) return kills;
            haxe.root.Array names = haxe.root.Reflect.fields(stats);
            for (int i = 0; i < names.length; i++)
            {
                kills += ((haxe.root.Array)haxe.root.Reflect.field(stats, haxe.lang.Runtime.toString(names.__get(i)))).length;
            }
            return kills;
        }

        public virtual int getEarnedReward()
        {
            object earned = context.storage._get(path("self", "currentMissionState", "earnedReward"));
            return earned == null ? 0 : haxe.lang.Runtime.toInt(earned);
        }

        public virtual bool isConsumableUsed(string consumableId)
        {
            haxe.root.Array used = (haxe.root.Array)context.storage._get(path("self", "currentMissionState", "usedConsumables"));
            return used != null && used.indexOf(consumableId, default(object)) >= 0;
        }

        /// <summary>
        /// Completion pays the mission's reward and exp equal to its energyCost.
        /// </summary>
        private void complete()
        {
            object def = missionDef(currentMissionId());
            setState("Complete");
            collectReward(haxe.root.Reflect.field(def, "reward"));
            context.modules.player.addExp(intField(def, "energyCost"));
        }

        private void fail()
        {
            setState("Failed");
            collectReward(haxe.root.Reflect.field(missionDef(currentMissionId()), "failReward"));
        }

        private string state()
        {
            return haxe.lang.Runtime.toString(context.storage._get(path("self", "currentMissionState", "state")));
        }

        private void setState(string state)
        {
            context.storage._set(path("self", "currentMissionState", "state"), state);
        }

        private string currentMissionId()
        {
            string missionId = haxe.lang.Runtime.toString(context.storage._get(path("self", "currentMissionId"))); if (missionId == null) throw haxe.lang.HaxeException.wrap("Value is null! (at src/evtedor/modules/MissionsModule.hx:240: characters 30-79)");
            return missionId;
        }

        private object missionDef(string missionId)
        {
            object def = context.defs._get(path("missions", missionId)); if (def == null) throw haxe.lang.HaxeException.wrap("Error: cant find " + missionId + " mission def");
            return def;
        }

        private void increment(haxe.root.Array key)
        {
            object value = context.storage._get(key);
            context.storage._set(key, (value == null ? 0 : haxe.lang.Runtime.toInt(value)) + 1);
        }

        private static int intField(object def, string name)
        {
            object value = haxe.root.Reflect.field(def, name);
            return value == null ? 0 : haxe.lang.Runtime.toInt(value);
        }

        private static object newMissionState()
        {
            object state = new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]);
            haxe.root.Reflect.setField(state, "state", "Intro");
            haxe.root.Reflect.setField(state, "usedConsumables", new haxe.root.Array<object>());
            haxe.root.Reflect.setField(state, "earnedReward", 0);
            haxe.root.Reflect.setField(state, "monsters", new haxe.root.Array<object>());
            haxe.root.Reflect.setField(state, "monsterDeathStats", new haxe.lang.DynamicObject(new int[0], new object[0], new int[0], new double[0]));
            return state;
        }

        private static haxe.root.Array path(params object[] keys)
        {
            return new haxe.root.Array(keys);
        }
    }
}
