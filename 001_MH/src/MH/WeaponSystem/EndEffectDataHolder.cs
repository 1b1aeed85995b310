/*
 * Finds the impact effect for a projectile id and a surface material from the serialized presets.
 */
using UnityEngine;

namespace MH.WeaponSystem
{
    public class EndEffectDataHolder : MonoBehaviour
    {
        [SerializeField]
        private EndEffectPreset[] _endEffects;

        /// <summary>
        /// Returns null for a null material or unknown id. When several presets share an id, only
        /// the first is used.
        /// </summary>
        public EndEffectDescription GetEndEffect(string id, PhysicMaterial material)
        {
            if(material == null)
            {
                return null;
            }

            for (int i = 0; i < _endEffects.Length; i++)
            {
                if (_endEffects[i].Id == id)
                {
                    return _endEffects[i].GetEndEffectByMaterial(material);
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetEndEffect, this loads every preset with a matching id.
        /// </summary>
        public void LoadEffect(string projectileId)
        {
            for (int i = 0; i < _endEffects.Length; i++)
            {
                if (_endEffects[i].Id == projectileId)
                {
                    _endEffects[i].Load();
                }
            }
        }
    }
}
