/*
 * Shows one weapon requirement with a normal, low or hard look. One Init names a required weapon
 * and always uses the hard look. The other compares a weapon parameter with the mission's min and
 * max values and sets Level and IsHard from the result.
 */
using MH.WeaponSystem;
using Elravan.Locale;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class RestrictionItemController : MonoBehaviour
    {
        [Dependency]
        private DefData _defData;

        [SerializeField]
        private GameObject _normalRestriction;

        [SerializeField]
        private GameObject _lowRestriction;

        [SerializeField]
        private GameObject _hardRestriction;

        [SerializeField]
        private Text _restrictionName;

        public bool IsHard { get; private set; }

        public int Level { get; private set; }

        // Use this for initialization
        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void Init(string requiredWeaponId)
        {
            // Injecting here as well as in Start lets Init run before Start.
            ContainerHolder.Container.BuildUp(this);

            var weaponDef = _defData.weapons[requiredWeaponId];

            _restrictionName.text = Locale.TryGet(weaponDef.name);

            _normalRestriction.SetActive(false);
            _lowRestriction.SetActive(false);
            // This overload leaves Level and IsHard unchanged.
            _hardRestriction.SetActive(true);
        }

        public void Init(string missionId, WeaponPreset weaponPreset, string paramName)
        {
            ContainerHolder.Container.BuildUp(this);

            var missionDef = _defData.missions[missionId];

            var minValue = missionDef.minWeaponParams[paramName];
            var maxParameter = missionDef.maxWeaponParams[paramName];

            Level = GetWeaponRestrictionLevel(weaponPreset, paramName, minValue, maxParameter);

            _normalRestriction.SetActive(Level == 2);
            _lowRestriction.SetActive(Level == 1);
            _hardRestriction.SetActive(Level == 0);

            // A failed requirement shows the minimum, and a partly or fully met one shows the
            // maximum. With min 10 and max 20, a value of 5 gives level 0 and shows 10, 15 gives
            // level 1 and shows 20, and 20 gives level 2 and shows 20.
            float value = Level == 0 ? (float)minValue : (float)maxParameter;

            // The localized parameter name serves as a format string, with the value placed at
            // {0}.
            _restrictionName.text = string.Format(Locale.TryGet(paramName), value);

            IsHard = Level == 0;
        }

        private int GetWeaponRestrictionLevel(WeaponPreset weaponPreset, string parameterName, double minParameterValue, double maxParameterValue)
        {
            var wepVal = weaponPreset.GetValue(parameterName);
            if (wepVal < minParameterValue)
            {
                return 0;
            }

            // Reaching the max exactly counts as fully met, because the test is strictly below.
            return wepVal < maxParameterValue ? 1 : 2;
        }
    }
}
