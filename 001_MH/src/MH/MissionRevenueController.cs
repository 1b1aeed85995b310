/*
 * Fills one reward entry on the mission map by setting its amount text, choosing its icon and then
 * scaling it. Plain resources take the first serialized sprite whose asset name equals the
 * resource type. Weapon rewards look the weapon up in the injected definitions and load its icon
 * asynchronously.
 */
using System.Linq;
using Elravan.Locale;
using Elravan.Resources;
using Elravan.Utils;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class MissionRevenueController : MonoBehaviour
    {
        [SerializeField]
        private Image _icon;

        [SerializeField]
        private Text _amount;

        [SerializeField]
        private Sprite[] _sprites;

        [Dependency]
        private DefData _defData;

        public void Init(int amount, string resourceType, float scaleCoef = 1f, bool isWeapon = false)
        {
            // Injects _defData, which only the weapon branch reads.
            ContainerHolder.Container.BuildUp(this);
            _amount.text = amount.ToString();
            if (isWeapon == false)
            {
                // If no sprite name matches, the icon keeps whatever sprite it already had.
                foreach (Sprite s in from sprite
                    in _sprites
                    where sprite.name == resourceType
                    select sprite)
                {
                    _icon.sprite = s;
                    break;
                }
            }
            else
            {
                WeaponDef weaponDef = _defData.weapons[resourceType];
                string iconPath = weaponDef.icon;
                if (!string.IsNullOrEmpty(iconPath))
                {
                    ResourceStorage.Instance.TryGet<Sprite>(
                    iconPath, icon =>
                        {
                            // The icon can arrive after this entry has been destroyed; Unity's
                            // overloaded null check then skips writing to the dead Image.
                            if (this == null)
                            {
                                return;
                            }

                            _icon.sprite = icon;
                        }
                    );
                }
            }

            // The scale is uniform, so 0.5 halves the entry on all three axes.
            transform.localScale = new Vector3(scaleCoef, scaleCoef, scaleCoef);
        }
    }
}
