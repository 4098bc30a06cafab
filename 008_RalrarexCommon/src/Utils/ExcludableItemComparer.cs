using System.Collections.Generic;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Compares items by the default order, except the items excluded from it: such an item always
    /// compares as its exclusion says, e.g. Smaller keeps it before every other item.
    /// </summary>
    public class ExcludableItemComparer<T> : IComparer<T>
    {
        private readonly Dictionary<T, ComparisonResult> _exclusions = new();

        public void AddExclusion(T item, ComparisonResult result)
        {
            _exclusions[item] = result;
        }

        public int Compare(T x, T y)
        {
            if (x != null && _exclusions.TryGetValue(x, out var xResult) && !Equals(x, y))
            {
                return (int)xResult;
            }

            if (y != null && _exclusions.TryGetValue(y, out var yResult) && !Equals(x, y))
            {
                return -(int)yResult;
            }

            return Comparer<T>.Default.Compare(x, y);
        }
    }
}
