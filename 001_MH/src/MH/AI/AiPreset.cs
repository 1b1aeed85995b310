/*
 * Names the behaviour set of a monster prefab; MonsterDependentState picks its sub-state by this
 * name.
 */
using UnityEngine;

namespace MH.AI
{
    public class AiPreset : MonoBehaviour
    {
        public enum MonsterAiPresetEnum
        {
            Common,
            Ground,
            Fly,
            Boar,
            Boss,
            Swamp,
            Gargoyle,
            Ghost,
        }

        [SerializeField]
        private MonsterAiPresetEnum _behaviourPreset = MonsterAiPresetEnum.Common;

        public string BehaviourPresetName
        {
            get { return _behaviourPreset.ToString(); }
        }
    }
}
