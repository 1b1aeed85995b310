/*
 * The weapon card of an offer that sells one weapon: its name, its class and its icon.
 */
using Elravan.Locale;
using Elravan.Resources;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class ProductWeaponItem : MonoBehaviour
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [SerializeField]
        private Text _name;

        [SerializeField]
        private Text _class;

        [SerializeField]
        private Image _icon;

        public void Init(ProductData data)
        {
            ContainerHolder.Container.BuildUp(this);
            var weaponDef = _sharedLogic.Defs.weapons[data.Id];
            _name.text = data.Title;
            _class.text = Locale.TryGet(weaponDef.group);
            ResourceStorage.Instance.TryGet<Sprite>(weaponDef.icon, sprite => { _icon.sprite = sprite; });
        }
    }
}
