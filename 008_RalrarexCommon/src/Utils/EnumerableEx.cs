using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Utils
{
    public static class EnumerableEx
    {
        /// <summary>
        /// True when the sequence holds no element (that matches the predicate).
        /// </summary>
        public static bool None<T>(this IEnumerable<T> source, Func<T, bool> predicate = null)
        {
            return predicate == null ? !source.Any() : !source.Any(predicate);
        }

        /// <summary>
        /// True when the sequence holds exactly one element.
        /// </summary>
        public static bool IsSingle<T>(this IEnumerable<T> source)
        {
            return source.Take(2).Count() == 1;
        }

        /// <summary>
        /// True for null and for a sequence with no element.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>
        /// Each element with its position in the sequence.
        /// </summary>
        public static IEnumerable<(T Item, int Index)> WithIndex<T>(this IEnumerable<T> source)
        {
            return source.Select((item, index) => (item, index));
        }

        /// <summary>
        /// The elements only the left sequence holds, those only the right one holds, and those both hold.
        /// </summary>
        public static (T[] LeftOnly, T[] RightOnly, T[] Both) Diff<T>(this IEnumerable<T> left, IEnumerable<T> right)
        {
            var leftList = left.ToList();
            var rightList = right.ToList();
            return (leftList.Except(rightList).ToArray(), rightList.Except(leftList).ToArray(), leftList.Intersect(rightList).ToArray());
        }
    }
}
