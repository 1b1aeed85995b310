/*
 * Base of a shop entry: shows a product's title and price, and on click buys a product sold for
 * real money through the store (the store's answer comes back through the payment manager's
 * events).
 */
using Elravan.Payments;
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
            if (_paymentManager != null && _shopItemData.productId != null)
            {
                _paymentManager.Purchase(_shopItemData.productId);
            }
        }
    }
}
