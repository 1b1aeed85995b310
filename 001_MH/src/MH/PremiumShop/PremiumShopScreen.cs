/*
 * The premium shop (the bank). Init lists the packs and the products sold for real money; 
 * InitWithConsumables lists the consumables sold for hard currency. Each entry is a
 * PremiumShopItem that buys on click. Opening and closing the shop fire the OpenPremiumShop and
 * ClosePremiumShop triggers, which hide the offer window meanwhile.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Payments;
using Evtedor.Gui;
using Evtedor.SharedLogic;
using MH.PacksShop;
using MH.Trigger;
using UnityDI;
using UnityEngine;

namespace MH.PremiumShop
{
    /// <summary>
    /// Both list modes share this one screen, and whichever of Init or InitWithConsumables was
    /// called last decides what it shows.
    /// </summary>
    public class PremiumShopScreen : GuiController
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [Dependency]
        private GuiManager _guiManager;

        [Dependency]
        private TriggerManager _triggerManager;

        [Dependency]
        private PaymentManager _paymentManager;

        [SerializeField]
        private Transform _list;

        [SerializeField]
        private PremiumShopItem _itemTemplate;

        private readonly List<PremiumShopItem> _items = new List<PremiumShopItem>();

        public void Init()
        {
            // BuildUp fills the [Dependency] fields here, so they stay null until one of the Init
            // methods has run.
            ContainerHolder.Container.BuildUp(this);
            // Packs are listed first, then every non-consumable product. The cast to
            // ProductValueData gives both sequences one element type for Concat. Only this path
            // passes the payment manager to the product data.
            Fill(_sharedLogic.Defs.packs.Select(p => (ProductValueData)new PackValueData(p.Key, p.Value, _sharedLogic))
                .Concat(_sharedLogic.Defs.productValues.Where(p => p.Value.type != "Consumable")
                    .Select(p => new ProductValueData(p.Key, p.Value, _sharedLogic, _paymentManager))));
        }

        public void InitWithConsumables()
        {
            ContainerHolder.Container.BuildUp(this);
            // Consumable products are built without the payment manager.
            Fill(_sharedLogic.Defs.productValues.Where(p => p.Value.type == "Consumable")
                .Select(p => new ProductValueData(p.Key, p.Value, _sharedLogic)));
        }

        private void Fill(IEnumerable<ProductValueData> products)
        {
            // Entries from an earlier Fill are destroyed first, so switching between the two Init
            // methods replaces the list rather than adding to it.
            foreach (var item in _items)
            {
                Destroy(item.gameObject);
            }
            _items.Clear();
            foreach (var product in products)
            {
                // Each entry is a new copy of the template. Passing false to SetParent lets it
                // take the list's local layout instead of keeping its world position.
                var item = (PremiumShopItem)Instantiate(_itemTemplate);
                item.transform.SetParent(_list, false);
                item.Init(product);
                _items.Add(item);
            }
            // The trigger fires on every Fill, so switching lists raises OpenPremiumShop again
            // with no ClosePremiumShop in between.
            if (_triggerManager != null)
            {
                _triggerManager.Trigger("OpenPremiumShop");
            }
        }

        /// <summary>
        /// The null check covers a screen disposed before any Init ran BuildUp.
        /// </summary>
        public override void Dispose()
        {
            if (_triggerManager != null)
            {
                _triggerManager.Trigger("ClosePremiumShop");
            }
        }

        public void OnCloseClick()
        {
            Close();
        }

        /// <summary>
        /// Goes back through GuiManager instead of calling Close, and returns true.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            _guiManager.Back();
            return true;
        }
    }
}
