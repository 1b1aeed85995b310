/*
 * Lists the special offers the player has now, each with its title and price; picking one opens
 * its offer window.
 */
using Elravan.Gui;
using Evtedor.Gui;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH.PacksShop
{
    public class OffersShopScreen : GuiController
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [Dependency]
        private GuiManager _guiManager;

        [SerializeField]
        private Transform _list;

        [SerializeField]
        private Button _itemTemplate;

        private void Start()
        {
            // BuildUp fills _sharedLogic and _guiManager, so it must run before the loop reads the
            // offers.
            ContainerHolder.Container.BuildUp(this);
            foreach (var offer in _sharedLogic.Data.self.player.offers.currentOffers)
            {
                // PackValueData gives the title, price and id, taken from the offer's key, its
                // state and the shared logic.
                var data = new PackValueData(offer.Key, offer.Value, _sharedLogic);
                var item = (Button)Instantiate(_itemTemplate);
                // Passing false keeps the template's local layout under _list instead of its world
                // position.
                item.transform.SetParent(_list, false);
                item.GetComponentInChildren<Text>().text = data.title + " " + data.price;
                // data is declared inside the loop, so each button's handler keeps its own offer
                // id.
                item.onClick.AddListener(() => OnOfferClick(data.id));
            }
        }

        public void OnOfferClick(string offerId)
        {
            _guiManager.Show<OfferController>(DisplayMode.Dialog).Init(offerId);
        }

        public void OnCloseClick()
        {
            Close();
        }

        public override bool OnAndroidBackButton()
        {
            // Back goes through GuiManager rather than Close; returning true marks the press as
            // handled.
            _guiManager.Back();
            return true;
        }
    }
}
