using System.Collections;
using System.Collections.Generic;

namespace Ralrarex.Common.Types
{
    /// <summary>
    /// Values by key that enumerate in the order they were added.
    /// </summary>
    public class OrderedValueMap<TKey, TValue> : IEnumerable<TValue>
    {
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();
        private readonly List<TKey> _keys = new List<TKey>();

        /// <summary>
        /// A later value with the same key replaces the earlier one at its place.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            if (!_values.ContainsKey(key))
            {
                _keys.Add(key);
            }

            _values[key] = value;
        }

        /// <summary>
        /// For an unknown key the returned value is the default.
        /// </summary>
        public TValue Get(TKey key)
        {
            return _values.TryGetValue(key, out var value) ? value : default;
        }

        public bool Exists(TKey key)
        {
            return _values.ContainsKey(key);
        }

        public IEnumerable<TValue> Enumerate()
        {
            foreach (var key in _keys)
            {
                yield return _values[key];
            }
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            return Enumerate().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
