/*
 * Shop entry that sets its price icon, amount, description and button color from product data. On
 * click it either hands off to the base class when a product id is set, or buys a pack or
 * consumable priced in "hard". The purchase runs in two steps: CheckResource checks the price and
 * calls back, and only with enough resource does ProcessBuyConsumablePack send the buy command and
 * a matching analytics event. Data.type picks the branch in both steps: "Consumable" uses
 * productValues, any other type uses packs.
 */
using System.Collections.Generic;
using elravan.clientapi;
using Elravan.Locale;
using Elravan.Evtedor.Resources;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using Evtedor.Gui;
using Evtedor.Gui.Controllers.Elements;
using Evtedor.Mellano;
using Evtedor.Mellano.Events;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using UnityEngine.UI;

namespace MH
{
    public class PremiumShopItem : Shop.ShopItem
    {

        [Dependency]
        private evtedor.slapi.defTypes.DefData _defData;
        [Dependency]
        private GuiManager _guiManager;
        [Dependency]
        protected Evtedor.SharedLogic.ISharedLogic _sharedLogic;

        [Header("UI Elements")]
        [SerializeField] private Button _buyButton;
        [SerializeField] private Text _amount;
        [SerializeField] private Text _description;

        public override void Init (PremiumShop.ProductValueData _psd)
        {
            base.Init (_psd);

            ContainerHolder.Container.BuildUp (this);

            // The price icon is shown only for consumables.
            _priceIcon.gameObject.SetActive (_psd.type == ("Consumable"));
            _amount.text = _psd.amount.ToString ();
            _description.text = _psd.description;

            // COLOR PRESET
            _buyButton.GetComponent<ColoredButton> ().SetColor (ColoredButton.ColorPreset.Green);
            if (_psd.type == ("Consumable"))// Consumables are blue, others are green
            {
                // For consumables the price text's x is set to minus half the icon width, and its
                // y is kept; for example, a 40-wide icon puts it at x = -20.
                _price.rectTransform.anchoredPosition = new Vector2 (-_priceIcon.rectTransform.GetWidth () / 2, _price.rectTransform.anchoredPosition.y);
                _buyButton.GetComponent<ColoredButton> ().SetColor (ColoredButton.ColorPreset.Blue);
            }
        }

        public override void OnItemClick ()
        {
            // With no productId, the entry's name serves as the key into packs or productValues.
            if (_shopItemData.productId != null) {
                base.OnItemClick ();
            }
            else {
                BuyConsumablePack (_shopItemData.name);
            }
        }

        public void BuyConsumablePack (string _packId)
        {
            SpendResourcesTool _spendResTool = ContainerHolder.Container.Resolve<SpendResourcesTool> ();

            if (Data.type != ("Consumable")) {
                PackDef _packInfo = _sharedLogic.Defs.packs [_packId];

                // The string argument of the callback is ignored; the same key is passed on, so
                // ProcessBuyConsumablePack looks up the definition again.
                _spendResTool.CheckResource (_packInfo.price, "hard", (isEnoughResource, s) =>
                {
                    ProcessBuyConsumablePack (_packId, isEnoughResource);
                });
            }
            else {
                ProductValue _pv = _sharedLogic.Defs.productValues [_packId];

                _spendResTool.CheckResource (_pv.price, "hard", (isEnoughResource, s) =>
                {
                    ProcessBuyConsumablePack (_packId, isEnoughResource);
                });
            }
        }

        void ProcessBuyConsumablePack (string _packId, bool isEnoughResource)
        {
            // When the resource is short, this method does nothing.
            if (isEnoughResource) {
                if (Data.type != ("Consumable")) {
                    _sharedLogic.Commands.BuyPack (_packId);

                    var PackDef = _sharedLogic.Defs.packs [_packId];

                    var @event = MellanoStats.CreateEvent<PurchasePackBoughtEvent> (false);
                    @event.PackName = PackDef.name;
                    @event.TimeTillEnd = 0;
                    @event.Cost = PackDef.price.GetValueOrDefault ("hard");
                    // The discount is profit over profit plus price, rounded to two places; for
                    // example, profit 1 and price 2 give 1/3 = 0.333, then 33.33, rounded to 33,
                    // so 0.33.
                    float discount = (float)PackDef.profit.GetValueOrDefault ("hard") / System.Math.Max (1, PackDef.profit.GetValueOrDefault ("hard") + PackDef.price.GetValueOrDefault ("hard"));
                    @event.Discount = Mathf.Round (discount * 100f) / 100f;
                    @event.WindowName = _guiManager.GetPrevWindowName ();

                    MellanoStats.SendEvent (@event);
                }
                else {
                    _sharedLogic.Commands.BuyConsumablesPack (_packId);

                    ProductValue pv = _sharedLogic.Defs.productValues [_packId];

                    var _e = MellanoStats.CreateEvent<PurchaseExpendableBoughtEvent> (false);
                    _e.ExpendableName = pv.id;
                    // ExpendablePack is set only when the product has an amount; otherwise it
                    // keeps the event's default.
                    if (pv.amount != null)
                        _e.ExpendablePack = pv.amount.Value.ToString ();

                    _e.Currency = "hard";
                    _e.Cost = pv.price ["hard"];
                    // Consumable purchases always report a discount of zero.
                    _e.Discount = 0;

                    _e.WindowName = _guiManager.GetPrevWindowName ();
                    MellanoStats.SendEvent (_e);
                }
            }
        }

    }
}
