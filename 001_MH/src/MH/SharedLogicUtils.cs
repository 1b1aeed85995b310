/*
 * Read-only look-ups over the shared logic that several screens and the mission code share: the
 * current mission's preset, a monster definition by id, a player's resource amount and whether a
 * weapon may be offered.
 */
using Evtedor.Gui;
using Evtedor.SharedLogic;
using evtedor.slapi.defTypes;
using UnityEngine;

namespace MH
{
    public static class SharedLogicUtils
    {
        public static MissionPresetDef GetCurrentMissionPreset(this ISharedLogic logic)
        {
            return logic.Defs.missions[logic.Data.self.currentMissionId];
        }

        /// <summary>
        /// The monster definition, or null with an error logged when the id is unknown.
        /// </summary>
        public static CharacterStatsDef GetMonsterById(GuiManager guiManager, ISharedLogic logic, string monsterId)
        {
            CharacterStatsDef def;
            if (monsterId == null || !logic.Defs.monsters.TryGetValue(monsterId, out def))
            {
                Debug.LogError("Monster definition not found: " + monsterId);
                return null;
            }
            return def;
        }

        /// <summary>
        /// The player's amount of a resource, 0 when the player has none.
        /// </summary>
        public static int GetPlayerResource(ISharedLogic logic, string resourceId)
        {
            var resources = logic.Data.self.player.resources;
            return resources != null && resources.ContainsKey(resourceId) ? resources[resourceId] : 0;
        }

        /// <summary>
        /// A unique weapon is offered only while the shared logic reports it available; any other
        /// weapon always is.
        /// </summary>
        public static bool IsWeaponAvaliable(ISharedLogic logic, string weaponId)
        {
            var def = logic.Defs.weapons[weaponId];
            if (def.isUnique == true)
            {
                return logic.Queries.IsAvaliableUniqueItem(weaponId);
            }
            return true;
        }
    }
}
