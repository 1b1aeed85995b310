/*
 * Builds the extra parameters for a payment request. GetParams gathers player, session,
 * attribution and product values into one map and serializes it as a single JSON string. Player
 * values come from the shared logic's Data, and each getter returns an empty string or zero when
 * Data is null, so every key is always present. Price and currency come from the payment manager's
 * in-app items, while the USD price comes from the logic's product definitions.
 */
using JsonFx.Json;
using Elravan.Common;
using Elravan.Payments;
using Elravan.Server;
using Evtedor.SharedLogic;
using System.Collections.Generic;
using System.Linq;
using evtedor.slapi.defTypes;

namespace Evtedor.Mellano
{
    public class PaymentParamsProvider : IAdditionalParamsProvider
    {
        readonly ISharedLogic _logic;
        readonly TimeProvider _timeProvider;
        readonly PaymentManager _payments;

        public PaymentParamsProvider(PaymentManager payments, ISharedLogic logic)
        {
            _payments = payments;
            _logic = logic;
            // The time provider is read once here, so GetTimestamp never sees a TimeProvider
            // assigned to the logic later.
            _timeProvider = _logic.TimeProvider;
        }

        public Dictionary<string, string> GetParams(params object[] args)
        {
            // The first argument is taken as the product id; a non-string argument gives null here
            // rather than throwing.
            var productId = args[0] as string;
            var stats = new Dictionary<string, object>
            {
                {"realBuyCount", GetBuyCount()},
                {"timestamp", GetTimestamp()},
                {"timezone", GetTimezone()},
                {"distinctId", GetDistinctId()},
                {"price", GetPrice(productId)},
                {"currency", GetCurrency(productId)},
                {"offerId", GetOfferId(productId)},
                {"usdPrice", GetUsdPrice(productId)},
                {"userLevel", GetUserLevel()},
                {"country", GetUserCountry()},
                {"userRating", GetUserRating()},
                {"sessionNum", GetSessionNum()},
                {"referrerType", GetReferrerType()},
                {"referrerSource", GetReferrerSource()},
                {"referrerCampaign", GetReferrerCampaign()},
            };


            // The caller gets a single entry, "stats", whose value is the whole map as JSON, with
            // the integer getters written as numbers and the rest as strings.
            return new Dictionary<string, string> { { "stats", JsonWriter.Serialize(stats) } };
        }

        string GetUserCountry()
        {
            return _logic.Data == null ? string.Empty : (_logic.Data.self.player.region ?? string.Empty);
        }


        string GetReferrerType()
        {
            return "appsflyer";
        }

        string GetReferrerSource()
        {
            return _logic.Data == null ? string.Empty : (_logic.Data.self.appsFlyerSource ?? string.Empty);
        }

        string GetReferrerCampaign()
        {
            return _logic.Data == null ? string.Empty : (_logic.Data.self.appsFlyerCampaign ?? string.Empty);
        }

        int GetSessionNum()
        {
            return _logic.Data == null ? 0 : (_logic.Data.self.sessionNumber ?? 0);
        }


        int GetUserRating()
        {
            return _logic.Data == null ? 0 : (_logic.Data.self.player.rating ?? 0);
        }


        int GetUserLevel()
        {
            if (_logic.Data == null)
            {
                return 0;
            }
            var exp = _logic.Data.self.player.exp ?? 0;
            // The reported level is GetLevel's result plus one, while missing Data yields 0.
            return _logic.Queries.GetLevel(exp) + 1;
        }

        int GetBuyCount()
        {
            return _logic.Data == null ? 0 : (_logic.Data.self.counterIapPurchased ?? 0);
        }

        string GetTimestamp()
        {
            return _logic.Data == null ? string.Empty : _timeProvider.GetTime().ToString();
        }

        string GetTimezone()
        {
            // Divides the offset by the number of milliseconds in an hour, so an offset of 7200000
            // becomes "2".
            return _logic.Data == null ? string.Empty : (_logic.Data.self.tzOffset / 3600000).ToString();
        }

        string GetDistinctId()
        {
            return _logic.Data == null ? string.Empty : (_logic.Data.self.mellanoDistinctId ?? string.Empty);
        }


        string GetPrice(string productId)
        {
            var item = GetItem(productId);
            return item == null ? string.Empty : item.Price.ToString();

        }

        string GetCurrency(string productId)
        {
            var item = GetItem(productId);
            return item == null ? string.Empty : item.Currency;
        }

        public string GetOfferId(string productId)
        {
            return string.Empty;
        }

        string GetUsdPrice(string productId)
        {
            // Maps the store product id to its definition key: FirstOrDefault returns the first
            // pair whose key matches, and Value reads that pair's value.
            var sku = _logic.Defs.products.FirstOrDefault(kvp => kvp.Key == productId).Value;
            if (sku == null)
            {
                return string.Empty;
            }
            return _logic.Defs.productValues[sku].usdPrice ?? string.Empty;
        }

        InAppItem GetItem(string productId)
        {
            // The first in-app item with a matching ProductId wins; no match gives null, which
            // GetPrice and GetCurrency turn into an empty string.
            return _payments.InAppItems.FirstOrDefault(i => i.ProductId == productId);
        }
    }
}
