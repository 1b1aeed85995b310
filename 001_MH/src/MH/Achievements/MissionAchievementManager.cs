/*
 * Collects the stats that the shared logic's achievements test with bit masks. Each monster's
 * nature (brave or coward) is recorded by name when its AI starts; a kill's mask is that nature
 * plus the body part hit. The mission's mask gathers the consumables used. Both are cleared when a
 * mission begins or is restarted.
 */
using System.Collections.Generic;
using MH.Trigger;

namespace MH.Achievements
{
    public class MissionAchievementManager
    {
        /// <summary>
        /// Flags: a monster's nature bit combines with a body-part bit into one kill mask.
        /// </summary>
        [System.Flags]
        public enum MonsterDeathStatsMask
        {
            None = 0,
            Brave = 1 << 0,
            Coward = 1 << 1,
            Head = 1 << 2,
            Brain = 1 << 3,
            Heart = 1 << 4,
            Lung = 1 << 5,
            Body = 1 << 6,
            BossHead = 1 << 7,
            BossKnee = 1 << 8,
            BossStomach = 1 << 9,
        }

        /// <summary>
        /// Keyed by monster name. Each new stat is OR-ed into the existing value.
        /// </summary>
        private readonly Dictionary<string, MonsterDeathStatsMask> _monsterStats = new Dictionary<string, MonsterDeathStatsMask>();
        private TriggerManager _triggerManager;

        public MissionStatsMask MissionStats { get; private set; }

        public void AddStat(string monsterKey, MonsterDeathStatsMask stat)
        {
            SubscribeTriggers();
            MonsterDeathStatsMask current;
            // A missing key leaves current at None, so the first stat starts a fresh entry.
            // Recording the same stat twice changes nothing.
            _monsterStats.TryGetValue(monsterKey, out current);
            _monsterStats[monsterKey] = current | stat;
        }

        /// <summary>
        /// For example, a Brave monster hit in the Heart gives Brave|Heart, which is 1|16 = 17. A
        /// monster with no recorded nature gives only the body-part bit.
        /// </summary>
        public MonsterDeathStatsMask MonsterMask(string monsterName, BodyPartType bodyPart)
        {
            MonsterDeathStatsMask mask;
            _monsterStats.TryGetValue(monsterName, out mask);
            return mask | BodyPartMask(bodyPart);
        }

        public void SetMissionStat(MissionStatsMask stat)
        {
            SubscribeTriggers();
            MissionStats |= stat;
        }

        /// <summary>
        /// Parts with no matching bit, such as Armor and NotDefined, give None.
        /// </summary>
        private static MonsterDeathStatsMask BodyPartMask(BodyPartType bodyPart)
        {
            switch (bodyPart)
            {
                case BodyPartType.Head: return MonsterDeathStatsMask.Head;
                case BodyPartType.Brain: return MonsterDeathStatsMask.Brain;
                case BodyPartType.Heart: return MonsterDeathStatsMask.Heart;
                case BodyPartType.Lung: return MonsterDeathStatsMask.Lung;
                case BodyPartType.Body: return MonsterDeathStatsMask.Body;
                case BodyPartType.BossHead: return MonsterDeathStatsMask.BossHead;
                case BodyPartType.BossKnee: return MonsterDeathStatsMask.BossKnee;
                case BodyPartType.BossStomach: return MonsterDeathStatsMask.BossStomach;
            }
            return MonsterDeathStatsMask.None;
        }

        /// <summary>
        /// Subscribes on the first recorded stat. If the resolve returns null, the next call tries
        /// again.
        /// </summary>
        private void SubscribeTriggers()
        {
            if (_triggerManager != null)
            {
                return;
            }
            _triggerManager = ContainerHolder.Container.Resolve<TriggerManager>();
            if (_triggerManager != null)
            {
                _triggerManager.OnTrigger += OnTrigger;
            }
        }

        private void OnTrigger(string trigger)
        {
            // Only these two trigger names clear the stats; every other trigger is ignored.
            if (trigger == "StartToMission" || trigger == "ReloadMission")
            {
                _monsterStats.Clear();
                MissionStats = MissionStatsMask.None;
            }
        }
    }
}
