/*
 * A button that opens the weapon shop on one weapon type.
 */
using Elravan.Gui;
using Evtedor.Gui;
using Evtedor.SharedLogic;
using MH.WeaponPanel;
using UnityDI;
using UnityEngine;

namespace MH
{
    public class WeaponPanelStarter : MonoBehaviour
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [Dependency]
        private GuiManager _guiManager;

        [SerializeField]
        private ShopFilter _filter;

        public void OnClick()
        {
            // BuildUp runs on every click, filling the two [Dependency] fields just before they
            // are first needed.
            ContainerHolder.Container.BuildUp(this);
            var shop = _guiManager.Show<WeaponShopScreen>(DisplayMode.Window);
            // Init runs on the screen that Show returns, with the keys ShopUtils.GetFilterKeys
            // gives for this button's filter.
            shop.Init(ShopUtils.GetFilterKeys(_sharedLogic, _filter));
        }
    }
}
