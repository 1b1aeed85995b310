/*
 * Maps physics materials to footstep sound names. Each serialized entry pairs a material with a
 * prefix, and the holder finds the entry by material name.
 */
using System;
using UnityEngine;


namespace MH
{
    [Serializable]
    public class PhysMaterialData
    {

        [SerializeField]
        private PhysicMaterial _material;
        [SerializeField]
        private string _stepSoundPrefix;

        public PhysicMaterial Material
        {
            get { return _material; }
        }

        public string StepSoundName
        {
            get
            {
                // An empty prefix yields null; otherwise a prefix such as "stone" gives
                // "stone_step".
                if (string.IsNullOrEmpty(_stepSoundPrefix))
                {
                    return null;
                }
                return _stepSoundPrefix + "_step";
            }
        }

    }

    public class PhysMaterialDataHolder : MonoBehaviour
    {
        [SerializeField]
        private PhysMaterialData[] _data;

        public string GetStepSoundName(PhysicMaterial material)
        {
            // A missing material falls back to grass steps, while a material with no matching
            // entry returns null.
            if(material == null)
            {
                return "grass_step";
            }
            for (int i = 0; i < _data.Length; i++)
            {
                // Materials are compared by name, not by reference, so separate instances with the
                // same name still match.
                if(_data[i].Material.name == material.name)
                {
                    return _data[i].StepSoundName;
                }
            }
            return null;
        }
    }
    
}
