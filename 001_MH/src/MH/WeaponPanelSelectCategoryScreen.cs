/*
 * Shop category menu. The purchase and artifacts buttons open the same premium shop screen,
 * initialised normally or with consumables. The offers button opens the offers shop, and the
 * Android back key goes back through the GUI manager.
 */
using MH;
using UnityDI;

namespace MH
{
    public class WeaponPanelSelectCategoryScreen : GuiController
    {
        [Dependency]
        private Evtedor.Gui.GuiManager _guiManager;

        #region System
        private void Start()
        {
            // Fills _guiManager, which the click handlers rely on.
            ContainerHolder.Container.BuildUp(this);
        }

        public void OnPurchaseClick()
        {
            var shopScreen = _guiManager.Show<PremiumShop.PremiumShopScreen>(Elravan.Gui.DisplayMode.Popup);
            shopScreen.Init();
        }

        public void OnArtifactsClick()
        {
            var shopScreen = _guiManager.Show<PremiumShop.PremiumShopScreen>(Elravan.Gui.DisplayMode.Popup);
            shopScreen.InitWithConsumables();
        }

        public void OnOffersClick()
        {
            var pack = _guiManager.Show<MH.PacksShop.OffersShopScreen>(Elravan.Gui.DisplayMode.Popup);
        }
        #endregion

        public override void Dispose()
        {
            base.Dispose();
        }

        public override bool OnAndroidBackButton()
        {
            _guiManager.Back();
            return true;
        }
    }
}
