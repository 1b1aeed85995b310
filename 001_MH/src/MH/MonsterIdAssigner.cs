/*
 * Names the monsters of a mission. A monster spawned at a point gets "<point>_<monster def>_<n>",
 * its n-th spawn there; the shared logic knows monsters by these names (kills, escapes,
 * achievement patterns). PrepareForMission lists the first monster of every point of the mission
 * about to begin, keyed by that name.
 */
using System.Collections.Generic;
using Evtedor.SharedLogic;

namespace MH
{
    public static class MonsterIdAssigner
    {
        public static string AssignId(string pointName, string monsterDefId, int index)
        {
            return pointName + "_" + monsterDefId + "_" + index;
        }

        /// <summary>
        /// Name to monster definition for the region's current mission of the type; empty when the
        /// region has no such mission.
        /// </summary>
        public static Dictionary<string, string> PrepareForMission(ISharedLogic logic, string missionType, string regionId)
        {
            var monsters = new Dictionary<string, string>();
            var regions = logic.Data.self.regions;
            if (regions == null || !regions.ContainsKey(regionId) || !regions[regionId].missions.ContainsKey(missionType))
            {
                return monsters;
            }
            string missionId = regions[regionId].missions[missionType];
            if (missionId == null || !logic.Defs.missions.ContainsKey(missionId))
            {
                return monsters;
            }
            foreach (var point in logic.Defs.missions[missionId].monsters)
            {
                monsters[AssignId(point.Key, point.Value, 0)] = point.Value;
            }
            return monsters;
        }
    }
}
