using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Utils
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// The sequence itself, or an empty one for null, so optional lists iterate safely.
        /// </summary>
        public static IEnumerable<T> SaveIterate<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }

        /// <summary>
        /// Adds the item unless it is null.
        /// </summary>
        public static void AddIfNotNull<T>(this ICollection<T> collection, T item)
        {
            if (item != null)
            {
                collection.Add(item);
            }
        }

        /// <summary>
        /// The first item that matches, or default, as List&lt;T&gt;.Find gives for any IList.
        /// </summary>
        public static T Find<T>(this IList<T> list, Predicate<T> match)
        {
            return list.FirstOrDefault(i => match(i));
        }

        /// <summary>
        /// The first item of type T that matches, or default.
        /// </summary>
        public static T FirstOfType<T>(this IEnumerable source, Func<T, bool> match = null)
        {
            return source.OfType<T>().FirstOrDefault(i => match == null || match(i));
        }
    }
}
