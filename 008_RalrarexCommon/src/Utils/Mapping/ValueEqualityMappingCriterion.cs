/*
 * Compares two items on one value picked by a delegate, giving Mapper one weighted criterion.
 */
using System;

namespace Ralrarex.Common.Utils.Mapping
{
    /// <summary>
    /// Fulfilled where both items give equal values.
    /// </summary>
    public class ValueEqualityMappingCriterion<T> : IValueMappingCriterion<T>
    {
        private readonly Func<T, object> _getValue;

        public ValueEqualityMappingCriterion(string displayName, Func<T, object> getValue, int weight)
        {
            DisplayName = displayName;
            _getValue = getValue;
            Weight = weight;
        }

        public string DisplayName { get; }

        public int Weight { get; }

        public object GetValue(object obj)
        {
            // An object that is not a T yields null, so two such objects, or two null values,
            // count as fulfilled.
            return obj is T item ? _getValue(item) : null;
        }

        public bool IsFulfilled(object obj1, object obj2)
        {
            // Boxed values compare by their own Equals.
            return Equals(GetValue(obj1), GetValue(obj2));
        }
    }
}
