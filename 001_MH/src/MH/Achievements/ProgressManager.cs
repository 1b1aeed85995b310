/*
 * Asks the shared logic to re-check one kind of achievement after the stats that feed it changed:
 * a level up, a region opened, a gift given or received, a mission finished in a region.
 */
using Evtedor.SharedLogic;
using UnityDI;

namespace MH.Achievements
{
    public class ProgressManager
    {
        public enum AchievementType
        {
            Monster,
            MonsterSingleMission,
            ProgressWeapon,
            ProgressMission,
            ProgressRegion,
            ProgressLevel,
            ProgressDamage,
            ResourceSpend,
            PriestessResourceGive,
            PriestessResourceReceive,
        }

        [Dependency] private ISharedLogic _sharedLogic;

        public void Process(AchievementType type)
        {
            if (_sharedLogic == null)
            {
                ContainerHolder.Container.BuildUp(this);
            }
            _sharedLogic.Commands.ProcessAchievementsType(type.ToString());
        }

        /// <summary>
        /// After a mission is won: the missions, regions and single-mission kill achievements.
        /// </summary>
        public void ProcessRegionMission()
        {
            Process(AchievementType.ProgressMission);
            Process(AchievementType.ProgressRegion);
            Process(AchievementType.MonsterSingleMission);
        }
    }
}
