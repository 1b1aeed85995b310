/*
 * Price and reward arithmetic over resource maps (resource id to amount): the single price of a
 * one-currency map, a price with its profit added back, the profit as a percentage, and a reward
 * map written as a JSON-like object for analytics.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MH
{
    public static class ResourceUtils
    {
        /// <summary>
        /// The amount of the first resource; 0 for an empty or missing map.
        /// </summary>
        public static int GetSinglePrice(Dictionary<string, int> price)
        {
            if (price == null || price.Count == 0)
            {
                return 0;
            }
            return price.Values.First();
        }

        /// <summary>
        /// The price before the discount: each resource's price plus its profit.
        /// </summary>
        public static Dictionary<string, int> AddProfit(Dictionary<string, int> price, Dictionary<string, int> profit)
        {
            var result = new Dictionary<string, int>(price);
            if (profit != null)
            {
                foreach (var item in profit)
                {
                    int value;
                    result.TryGetValue(item.Key, out value);
                    result[item.Key] = value + item.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Each resource's profit as a whole percentage of its undiscounted price: price 80 with
        /// profit 20 gives 20.
        /// </summary>
        public static Dictionary<string, int> GetProfitPercentage(Dictionary<string, int> price, Dictionary<string, int> profit)
        {
            var full = AddProfit(price, profit);
            var result = new Dictionary<string, int>();
            foreach (var item in full)
            {
                int gain;
                if (profit == null || !profit.TryGetValue(item.Key, out gain) || item.Value == 0)
                {
                    gain = 0;
                }
                result[item.Key] = item.Value == 0 ? 0 : gain * 100 / item.Value;
            }
            return result;
        }

        /// <summary>
        /// Writes the rewards as {"hard":5,"soft":30}. On a win the souls earned during the hunt
        /// are added to the soft reward, because the preset holds only the completion reward.
        /// </summary>
        public static string FormatResourcesValue(Dictionary<string, int> resources, bool isWin, int souls)
        {
            var values = resources != null ? new Dictionary<string, int>(resources) : new Dictionary<string, int>();
            if (isWin && souls > 0)
            {
                int soft;
                values.TryGetValue("soft", out soft);
                values["soft"] = soft + souls;
            }

            var builder = new StringBuilder("{");
            foreach (var item in values)
            {
                builder.Append("\"").Append(item.Key).Append("\":").Append(item.Value).Append(",");
            }
            if (values.Count > 0)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            builder.Append("}");
            return builder.ToString();
        }
    }
}
