/*
 * Picks one element at random, each with a chance proportional to its weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class CollectionExtensions
{
    /// <summary>
    /// Weights 1 and 3 give the second element three times in four. Null for an empty sequence;
    /// with no positive weight, the first element.
    /// </summary>
    public static T GetRandomElementByProbability<T>(this IEnumerable<T> source, Func<T, float> weight) where T : class
    {
        var items = source.ToList();
        if (items.Count == 0)
        {
            return null;
        }
        var total = items.Sum(i => Math.Max(0f, weight(i)));
        if (total <= 0f)
        {
            return items[0];
        }
        var roll = UnityEngine.Random.value * total;
        foreach (var item in items)
        {
            roll -= Math.Max(0f, weight(item));
            if (roll < 0f)
            {
                return item;
            }
        }
        return items[items.Count - 1];
    }
}
