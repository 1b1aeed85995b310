/*
 * Checks a price against the player's resources before a purchase. The callback gets whether the
 * player holds enough of every resource of the price, and the currency the purchase is to use.
 * When something is short, the premium shop opens so that the player can get more.
 */
using System;
using System.Collections.Generic;
using Elravan.Gui;
using Evtedor.Gui;
using Evtedor.Models;
using Evtedor.SharedLogic;
using MH.PremiumShop;
using UnityDI;

namespace MH
{
    public class SpendResourcesTool
    {
        [Dependency]
        private ISharedLogic _sharedLogic;

        [Dependency]
        private GuiManager _guiManager;

        public void CheckResource(PlayerResources price, string currencyId, Action<bool, string> callback)
        {
            ContainerHolder.Container.BuildUp(this);
            var deficit = GetDeficit(price);
            bool enough = deficit == null;
            callback(enough, currencyId);
            if (!enough && _guiManager != null)
            {
                _guiManager.Show<PremiumShopScreen>(DisplayMode.MinimalTransition).Init();
            }
        }

        public void CheckResource(int amount, string currencyId, Action<bool, string> callback)
        {
            CheckResource(PlayerResources.Create(new Dictionary<string, int> { { currencyId, amount } }), currencyId, callback);
        }

        public void CheckResource(Dictionary<string, int> price, string currencyId, Action<bool, string> callback)
        {
            CheckResource(PlayerResources.Create(price), currencyId, callback);
        }

        /// <summary>
        /// What the player lacks of the price, or null when the player holds enough of all of it.
        /// </summary>
        public PlayerResources GetDeficit(PlayerResources price)
        {
            PlayerResources deficit = null;
            var resources = _sharedLogic.Data.self.player.resources;
            foreach (var item in price)
            {
                int have;
                resources.TryGetValue(item.Key, out have);
                if (have < item.Value)
                {
                    if (deficit == null)
                    {
                        deficit = new PlayerResources();
                    }
                    deficit.SetResource(item.Key, item.Value - have);
                }
            }
            return deficit;
        }
    }
}
