using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Helpers for collections of items.
    /// </summary>
    public static class CollectionEx
    {
        /// <summary>
        /// Adds the item and returns it, so it can be added and kept in one expression.
        /// </summary>
        public static T AddChained<T>(this ICollection<T> collection, T item)
        {
            collection.Add(item);
            return item;
        }

        /// <summary>
        /// Adds the items that are not null.
        /// </summary>
        public static void AddValidRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items.Where(item => item != null))
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// Disposes every item; the collection keeps them.
        /// </summary>
        public static void DisposeItems<T>(this IEnumerable<T> items) where T : IDisposable
        {
            foreach (var item in items.ToList())
            {
                item?.Dispose();
            }
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }
    }
}
