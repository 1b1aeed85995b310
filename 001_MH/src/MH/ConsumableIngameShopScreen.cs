/*
 * Offers one consumable for hard currency in the middle of a hunt, when the player has none of it.
 * Buy checks the price, buys it and hands over to the caller's callback, then closes; Close gives
 * up.
 */
using System;
using Elravan.Locale;
using Evtedor.SharedLogic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace MH
{
    public class ConsumableIngameShopScreen : GuiController
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [Dependency]
        private SpendResourcesTool _spendResourcesTool;

        [SerializeField]
        private Text _name;

        [SerializeField]
        private Text _description;

        [SerializeField]
        private Text _price;

        private ConsumableItem _item;
        private Action _onBought;

        public void Init(ConsumableItem item, Action onBought)
        {
            ContainerHolder.Container.BuildUp(this);
            _item = item;
            _onBought = onBought;
            _name.text = Locale.TryGet(item.Name);
            _description.text = Locale.TryGet(item.Description);
            _price.text = _sharedLogic.Defs.consumables[item.Id].price["hard"].ToString();
        }

        public void OnBuyClick()
        {
            _spendResourcesTool.CheckResource(_sharedLogic.Defs.consumables[_item.Id].price, "hard", (enough, currencyId) =>
            {
                if (!enough)
                {
                    return;
                }
                _sharedLogic.Commands.BuyConsumable(_item.Id, currencyId);
                Close();
                if (_onBought != null)
                {
                    _onBought();
                }
            });
        }

        public void OnCloseClick()
        {
            Close();
        }

        public override bool OnAndroidBackButton()
        {
            Close();
            return true;
        }
    }
}
