/*
 * What an offer gives for one of its products: the kind (Weapon, Upgrade, Consumable, resource),
 * the id, the amount, the icon and a localized name.
 */
using Elravan.Locale;
using Evtedor.SharedLogic;

namespace MH
{
    public class ProductData
    {
        public string Type { get; private set; }
        public string Id { get; private set; }
        public int Amount { get; private set; }
        public string Icon { get; private set; }
        public string Title { get; private set; }

        public static ProductData FromProductValue(ISharedLogic sharedLogic, string productId)
        {
            var product = sharedLogic.Defs.offerProducts[productId];
            var data = new ProductData
            {
                Type = product.type,
                Id = product.id,
                Amount = product.amount,
                Icon = product.icon
            };
            data.Title = product.type == "Weapon"
                ? Locale.TryGet("weapon_name_" + product.id)
                : Locale.TryGet(product.id);
            return data;
        }
    }
}
