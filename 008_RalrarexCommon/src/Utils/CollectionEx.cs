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
    }
}
