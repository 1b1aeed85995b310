/*
 * Builds shop display data for a pack or offer from the shared definitions and the offer state.
 * The offer and pack constructors copy the localized text, icon, hard-currency price and ribbon
 * from the definition, then compute the minimum region from the bundled products. The third
 * constructor passes everything to the base class. These constructors assign price, sale and
 * oldPrice only when the definition's price map has a "hard" entry.
 */
using Elravan.Payments;
using Evtedor.SharedLogic;
using evtedor.slapi;
using evtedor.slapi.defTypes;
using evtedor.slapi.stateTypes;
using System;
using System.Linq;

namespace MH.PacksShop
{
	public class PackValueData : PremiumShop.ProductValueData
	{
		/// <summary>
		/// Set only by the offer constructor, so it stays null for packs and for products built
		/// through the base class.
		/// </summary>
		public double? endTime { get; protected set; }
		public bool isVideoOffer{ get; protected set; }

		public PackValueData(string offerId, OfferState offerState, ISharedLogic sharedLogic)
		{
			var offerDef = sharedLogic.Defs.offers[offerState.defId];

			title = Elravan.Locale.Locale.TryGet(offerDef.name);
			if (offerDef.price != null && offerDef.price.ContainsKey("hard"))
			{
				price = offerDef.price["hard"].ToString();
				// A non-empty profit map marks the item as on sale. The old price is the hard
				// price with the profit added back, read under the same "hard" key.
				sale = offerDef.profit.Any();
				if (sale)
					oldPrice = ResourceUtils.AddProfit(offerDef.price, offerDef.profit)["hard"].ToString();
			}
			icon = offerDef.commonIcon;
			description = Elravan.Locale.Locale.TryGet(offerDef.description);
			// Because && binds before ||, the ribbon shows when there is ribbon text, or when the
			// offer has an end time that is set and positive.
			hasRibbon = !string.IsNullOrEmpty(offerDef.ribbonText) || offerState.endTime != null && offerState.endTime > 0;
			if (hasRibbon)
				ribbonText = Elravan.Locale.Locale.TryGet(offerDef.ribbonText);
			endTime = offerState.endTime;
			productId = offerId;
			isVideoOffer = offerDef.isVideoOffer;
			name = offerId;
			id = offerId;

			minRegion = GetMinProductsRegion(sharedLogic, offerDef.products);
		}

		public PackValueData(string packId, PackDef packDef, ISharedLogic sharedLogic)
		{
			name = packId;
			title = Elravan.Locale.Locale.TryGet(packDef.name);
			if (packDef.price != null && packDef.price.ContainsKey("hard"))
			{
				price = packDef.price["hard"].ToString();
				sale = packDef.profit.Any();
				if (sale)
					oldPrice = ResourceUtils.AddProfit(packDef.price, packDef.profit)["hard"].ToString();
			}
			icon = packDef.commonIcon;
			description = Elravan.Locale.Locale.TryGet(packDef.description);
			hasRibbon = !string.IsNullOrEmpty(packDef.ribbonText);
			if (hasRibbon)
				ribbonText = Elravan.Locale.Locale.TryGet(packDef.ribbonText);
			productId = packId;
			name = packId;
			id = packId;

			minRegion = GetMinProductsRegion(sharedLogic, packDef.products);
		}

		public PackValueData(string productId, ProductValue productValue, ISharedLogic sharedLogic, PaymentManager paymentManager = null) : base(productId, productValue, sharedLogic, paymentManager)
		{
			isVideoOffer = false;
		}

		/// <summary>
		/// Returns the highest "min_region" parameter among the weapon and upgrade products,
		/// ignoring other product types and products without the parameter. For example, a weapon
		/// at 3 and an upgrade at 5 give 5.
		/// </summary>
		double GetMinProductsRegion(ISharedLogic sharedLogic, string[] products)
		{
			var minRegion = 0.0d;
			foreach (var product in products)
			{
				var prodDef = sharedLogic.Defs.offerProducts[product];
				if (prodDef.type == "Weapon")
				{
					var weaponDef = sharedLogic.Defs.weapons[prodDef.id];
					double regionParameter;
					if (weaponDef.parameters.TryGetValue("min_region", out regionParameter))
						minRegion = Math.Max(minRegion, regionParameter);
				}
				else if (prodDef.type == "Upgrade")
				{
					var upgradeDef = sharedLogic.Defs.weaponUpgrades[prodDef.id];
					double regionParameter;
					if (upgradeDef.parameters.TryGetValue("min_region", out regionParameter))
						minRegion = Math.Max(minRegion, regionParameter);
				}
			}
			// When no product has the parameter, the value stays 0 and is turned into region 1.
			return minRegion == 0 ? 1 : minRegion;
		}
	}
}
