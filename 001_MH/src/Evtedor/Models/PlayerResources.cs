/*
 * Holds a map from resource name to integer amount. A missing name reads as zero, and setting null
 * deletes the entry. Instances come from Create or from AddResources, which returns a new object
 * and leaves both operands unchanged. Contains checks whether this set covers another, as a cost
 * check would. Enumeration, the integer indexer and ToString all walk the dictionary in its own
 * enumeration order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Evtedor.Models
{
    public class PlayerResources: IEnumerable<KeyValuePair<string, int>>
    {
        public const string Soft = "soft";
        public const string Hard = "hard";
        public const string Souls = "souls";

        private readonly Dictionary<string, int> _resources = new Dictionary<string, int>();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// A null source gives an empty instance. Each entry is copied through SetResource, so the
        /// new object never shares the caller's dictionary.
        /// </summary>
        public static PlayerResources Create(Dictionary<string, int> resources)
        {
            var newResources = new PlayerResources();
            if (resources != null)
            {
                foreach (var r in resources)
                    newResources.SetResource(r.Key, r.Value);
            }
            return newResources;
        }

        public int GetResource(string resourceName)
        {
            if (!_resources.ContainsKey(resourceName))
            {
                return 0;
            }
            return _resources[resourceName];
        }

        /// <summary>
        /// Passing null removes the name, after which GetResource reports 0 for it from the
        /// missing-key path rather than from a stored zero.
        /// </summary>
        public void SetResource(string resourceName, int? value)
        {
            if (value != null)
            {
                _resources[resourceName] = value.Value;
            }
            else
            {
                _resources.Remove(resourceName);
            }
        }

        public int this[string resourceName]
        {
            get { return GetResource(resourceName); }
        }

        /// <summary>
        /// Walks the dictionary up to position i, so the cost grows with i and positions follow the
        /// dictionary's enumeration order. An i equal to or above Count throws
        /// IndexOutOfRangeException, and a negative i throws ArgumentException.
        /// </summary>
        public KeyValuePair<string, int> this[int i]
        {
            get
            {
                if (i >= _resources.Count)
                    throw new IndexOutOfRangeException();

                if (i < 0)
                    throw new ArgumentException("i < 0");

                var j = 0;

                foreach (var r in _resources)
                {
                    if (j == i)
                        return r;
                    ++j;
                }

                return new KeyValuePair<string, int>();
            }
        }

        /// <summary>
        /// True when every amount in the argument is at or below this set's amount, with missing
        /// names counting as 0. For own {soft: 10}, asking {soft: 5} gives true and {hard: 1} gives
        /// false. An empty argument always gives true.
        /// </summary>
        public bool Contains(PlayerResources resources)
        {
            foreach (var resPair in resources)
            {
                if (GetResource(resPair.Key) < resPair.Value)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sums per name into a copy of this set's dictionary, so neither operand changes: {soft:
        /// 10} plus {soft: 5, hard: 2} gives a new {soft: 15, hard: 2}.
        /// </summary>
        public PlayerResources AddResources(PlayerResources resToAdd)
        {
            var dataToSet = new Dictionary<string, int>(_resources);
            foreach (var resource in resToAdd)
            {
                if (dataToSet.ContainsKey(resource.Key))
                {
                    dataToSet[resource.Key] += resource.Value;
                }
                else
                {
                    dataToSet.Add(resource.Key, resource.Value);
                }
            }
            return Create(dataToSet);
        }

        public int Count()
        {
            return _resources.Count;
        }

        /// <summary>
        /// Returns the live inner dictionary, so edits made through it change this object directly.
        /// </summary>
        public Dictionary<string, int> GetData()
        {
            return _resources;
        }

        public IEnumerator<KeyValuePair<string, int>> GetEnumerator()
        {
            return _resources.GetEnumerator();
        }

        /// <summary>
        /// Produces text such as {soft: 15, hard: 2}, with entries separated by a comma and a
        /// space; an empty set prints {}.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("{");

            bool first = true;
            foreach(var res in _resources)
            {
                if (first)
                {
                    first = false;
                }
                else
                {
                    sb.Append(", ");
                }

                sb.Append(res.Key);
                sb.Append(": ");
                sb.Append(res.Value);
            }

            sb.Append("}");

            return sb.ToString();
        }
    }
}
