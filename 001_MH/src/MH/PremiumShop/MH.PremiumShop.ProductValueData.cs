/*
 * Builds a display snapshot of one shop product from its definition and the shared game state,
 * resolving localized texts, amount, price and minimum region once in the constructor. Setters are
 * protected, so after construction only subclasses can change the values.
 */
namespace MH.PremiumShop
{
    using System;
    using System.Linq;

    using Evtedor.SharedLogic;
    using Elravan.Locale;
    using Elravan.Payments;

    using evtedor.slapi.defTypes;


    public class ProductValueData
    {
        /// <summary>
        /// Leaves every property at its default, so minRegion stays 0 rather than the minimum of 1
        /// that the other constructor applies.
        /// </summary>
        public ProductValueData()
        {
        }

        public ProductValueData(string productId, ProductValue productValue, ISharedLogic sharedLogic, PaymentManager payments = null)
        {
            this.name = productId;
            this.title = Locale.TryGet(productValue.title);
            this.type = productValue.type;
            this.id = productValue.id;

            // A fixed amount takes priority; otherwise the player's current region id must be
            // present in regionsAmount.
            if (productValue.amount != null)
            {
                this.amount = productValue.amount.Value;
            }
            else
            {
                this.amount = productValue.regionsAmount[sharedLogic.Data.self.currentRegionId];
            }

            // A "hard" entry means premium-currency pricing. If there is no such entry, the
            // store's price label is used when payments is given; with neither, price stays null.
            if (productValue.price != null && productValue.price.ContainsKey("hard"))
            {
                var hardPrice = productValue.price["hard"];
                this.price = hardPrice.ToString();

                this.sale = productValue.sale ?? false;
                if (this.sale)
                {
                    // A sale with no oldPrice shows "0".
                    var oldPrice = productValue.oldPrice ?? 0;
                    this.oldPrice = oldPrice.ToString();
                }
            }
            else if (payments != null)
            {
                // Reverse lookup: finds the def key whose value equals this product id. First
                // throws if nothing matches.
                var defId = sharedLogic.Defs.products.Where(p => p.Value == name).First().Key;
                this.productId = defId;
                this.price = payments.InAppItems.Find(i => i.ProductId == defId).PriceLabel;
            }
            this.icon = productValue.icon;

            this.description = Locale.TryGet(productValue.description);
            this.hasRibbon = productValue.hasRibbon ?? false;
            this.ribbonText = Locale.TryGet(productValue.ribbonText);

            // Only Weapon and Upgrade products read min_region. A missing key leaves 0.
            double minRegion = 0;
            if (productValue.type == "Weapon")
            {
                var pars = sharedLogic.Defs.weapons[productValue.id].parameters;
                pars.TryGetValue("min_region", out minRegion);
            }
            else if (productValue.type == "Upgrade")
            {
                var pars = sharedLogic.Defs.weaponUpgrades[productValue.id].parameters;
                pars.TryGetValue("min_region", out minRegion);
            }

            // Clamps to at least 1, so 0 becomes 1 and 3 stays 3.
            this.minRegion = Math.Max(1, minRegion);
        }

        public string name { get; protected set; }
        public string type { get; protected set; }
        public string id { get; protected set; }
        public int amount { get; protected set; }

        public string price { get; protected set; }
        public string productId { get; protected set; }
        
        public string icon { get; protected set; }
        public string description { get; protected set; }

        public bool hasRibbon { get; protected set; }
        public string ribbonText { get; protected set; }

        public bool sale { get; protected set; }
        public string oldPrice { get; protected set; }
        
        public string title { get; protected set; } 
        public double minRegion { get; protected set; }
    }
}
