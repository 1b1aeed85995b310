/*
 * Holds the stats definition a character is using and exposes its sound pack and localized name
 * from it; it also applies one fixed movement setup to a NavMeshAgent.
 */
using Elravan.Locale;
using evtedor.slapi.defTypes;
using UnityEngine;

namespace MH.AI
{
    public class CharacterStats : MonoBehaviour
    {
        public CharacterStatsDef CurrentPreset { get; set; }
        public string SoundPackId => CurrentPreset.soundPackId;
        public string Name => Locale.TryGet(CurrentPreset.name);

        public string DefId { get; set; }

        /// <summary>
        /// Every value is fixed here; the preset is not read, and obstacle avoidance is turned off.
        /// </summary>
        public void SetupNavMeshAgent (NavMeshAgent agent)
        {
            agent.radius = 1.0f;
            agent.angularSpeed = 360;
            agent.stoppingDistance = 2f;
            agent.height = 2f;
            agent.autoBraking = false;
            agent.acceleration = 20;
            agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        }
    }
}
