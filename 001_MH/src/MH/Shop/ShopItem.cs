/*
 * Base of a shop entry: shows a product's title and price, and on click buys its product: a store
 * product through the store for real money (the store's answer comes back through the payment
 * manager's events), a pack for its in-game price once the price check passes.
 */
using System.Linq;
using Elravan.Payments;
using Evtedor.SharedLogic;
using MH.PremiumShop;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH.Shop
{
    public class ShopItem : MonoBehaviour
    {
        [Dependency]
        private PaymentManager _paymentManager;

        [Dependency]
        private ISharedLogic _logic;

        [Dependency]
        private SpendResourcesTool _spendResourcesTool;

        [SerializeField]
        protected Image _priceIcon;

        [SerializeField]
        protected Text _price;

        [SerializeField]
        protected Text _title;

        protected ProductValueData _shopItemData;

        public ProductValueData Data
        {
            get { return _shopItemData; }
        }

        public virtual void Init(ProductValueData data)
        {
            _shopItemData = data;
            _price.text = data.price;
            _title.text = data.title;
        }

        public virtual void OnItemClick()
        {
            ContainerHolder.Container.BuildUp(this);
            var productId = _shopItemData.productId;
            if (_logic.Defs.packs.ContainsKey(productId))
            {
                var price = _logic.Defs.packs[productId].price;
                _spendResourcesTool.CheckResource(price, price.Keys.First(), (enough, currencyId) =>
                {
                    if (enough)
                    {
                        _logic.Commands.BuyPack(productId);
                    }
                });
            }
            else if (_paymentManager != null)
            {
                _paymentManager.Purchase(productId);
            }
        }
    }
}
