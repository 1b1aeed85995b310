/*
 * Counts the player's owned weapons whose definition type matches one shop filter and shows the
 * result on a header button: counter badge and number, interactivity and saturation. Start injects
 * dependencies, subscribes at each level of the player data chain (self, player, owned-weapons
 * collection, single entries) and draws once. Each handler subscribes on the newly supplied object
 * and redraws, so a replaced player or collection is still watched. OnDestroy removes handlers
 * only from the objects current at that moment.
 */
using MH.WeaponPanel;
using Evtedor.SharedLogic;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using elravan.clientapi;
using UnityDI;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using Elravan.SharedLogic;

namespace MH
{
    public class WeaponStoreItemController : MonoBehaviour
    {
        /// <summary>
        /// WeaponType.FilterToType turns this filter into the type string that is compared with
        /// each definition's weaponType.
        /// </summary>
        [SerializeField] private WeaponPanel.ShopFilter _weaponType;
        [SerializeField] private GameObject _counter;
        [SerializeField] private Text _counterTxt;

        [SerializeField] private GameObject _emptyNotificator;

        [Dependency] private ISharedLogic _sharedLogic;
        [SerializeField] private Button _btn;
        
        void Start()
        {
            // Injection must run first, because the subscriptions below read _sharedLogic, which
            // stays null until BuildUp fills it.
            ContainerHolder.Container.BuildUp(this);
            _sharedLogic.Data.selfChanged += OnSelfChanged;
            _sharedLogic.Data.self.playerChanged += OnPlayerChanged;
			_sharedLogic.Data.self.player.ownedWeaponsChanged += OnOwnedWeaponsChanged;
            _sharedLogic.Data.self.player.ownedWeapons.ItemChanged += OnOwnedWeaponItemChanged;
            UpdateInfo();

        }

        private void OnDestroy()
        {
            _sharedLogic.Data.selfChanged -= OnSelfChanged;
            _sharedLogic.Data.self.playerChanged -= OnPlayerChanged;
            _sharedLogic.Data.self.player.ownedWeaponsChanged -= OnOwnedWeaponsChanged;
            _sharedLogic.Data.self.player.ownedWeapons.ItemChanged -= OnOwnedWeaponItemChanged;
        }

        void OnOwnedWeaponItemChanged(string weaponId, OwnedWeapon weapon)
        {
            WeaponDef weaponDef = _sharedLogic.Defs.weapons[weaponId];

            // A change to one entry causes a redraw only when that weapon is in this button's
            // category, and every owned id needs an entry in Defs.weapons.
            if (weaponDef.weaponType == WeaponType.FilterToType(_weaponType))
            {
                UpdateInfo();
            }
        }

        void OnOwnedWeaponsChanged(DispatchingDictionary<string, OwnedWeapon, OwnedWeapon> weapons)
        {
            weapons.ItemChanged += OnOwnedWeaponItemChanged;
            UpdateInfo();
        }

        void OnPlayerChanged(Player player)
        {
            player.ownedWeaponsChanged += OnOwnedWeaponsChanged;
            player.ownedWeapons.ItemChanged += OnOwnedWeaponItemChanged;
            UpdateInfo();
        }

        private void OnSelfChanged(PlayerData playerData)
        {
            playerData.playerChanged += OnPlayerChanged;
            playerData.player.ownedWeaponsChanged += OnOwnedWeaponsChanged;
            playerData.player.ownedWeapons.ItemChanged += OnOwnedWeaponItemChanged;
            UpdateInfo();
		}

        private void UpdateInfo()
        {
            int ownedCount = 0;
            string id = WeaponType.FilterToType( _weaponType);
            // A full recount runs whatever event came in, so the count never drifts. For example,
            // three owned weapons of which two match the filter give ownedCount = 2.
            foreach (KeyValuePair<string, OwnedWeapon> kvp in _sharedLogic.Data.self.player.ownedWeapons)
            {
                WeaponDef weaponDef = _sharedLogic.Defs.weapons[kvp.Key];

                if (weaponDef.weaponType == id)
                {
                    ownedCount++;
                }
            }

            // With zero matches the badge hides, the button is disabled and it is desaturated to
            // 0; any match restores saturation 1. The button object must carry a Saturator
            // component.
            bool isEmpty = ownedCount == 0;
            _counter.SetActive(!isEmpty);
            _btn.interactable = !isEmpty;
            _btn.GetComponent<Saturator>().SetSaturation(isEmpty ? 0 : 1);

            _counterTxt.text = ownedCount.ToString();
        }
    }
}
