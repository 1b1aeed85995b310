/*
 * Shared store of facts read and written by AI states: the player, movement speeds, attack
 * settings, flee and stun flags, mission and waypoint mode, and the last body part hit. As
 * auto-properties, the values live only at runtime.
 */
using UnityEngine;

namespace MH.AI.SM {
    public class AIBlackboard : ScriptableObject {
        public bool Stunned { get; set; }
        public GameObject Player { get; set; }

        public float PatrolSpeed { get; set; }

        public float WoundedSpeed { get; set; }

        public float RunSpeed { get; set; }

        public bool IsBrave { get; set; }

        public string MissionMode { get; set; }

        public WaypointTagEnum WaypointType { get; set; }

        public bool ShouldFlee { get; set; }

        public float AttackDistance { get; set; }

        public MonsterAttack MonsterAttack { get; set; }

        public BodyPartType LastHitBodyPart { get; set; }
    }
}
