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
        /// The key and value pairs as tuples, to deconstruct.
        /// </summary>
        public static IEnumerable<(TKey Key, TValue Value)> ToTuples<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> pairs)
        {
            return pairs.Select(pair => (pair.Key, pair.Value));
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
        /// Whether any item is of type T.
        /// </summary>
        public static bool AnyOfType<T>(this IEnumerable source)
        {
            return source.OfType<T>().Any();
        }

        /// <summary>
        /// The first item of type T that matches, or default.
        /// </summary>
        public static T FirstOfType<T>(this IEnumerable source, Func<T, bool> match = null)
        {
            return source.OfType<T>().FirstOrDefault(i => match == null || match(i));
        }

        /// <summary>
        /// The item and, depth first, all items below it, each before its children.
        /// </summary>
        public static IEnumerable<T> GetSelfAndDescendants<T>(this T root, Func<T, IEnumerable<T>> getChildren)
        {
            yield return root;
            foreach (var child in getChildren(root).SaveIterate())
            {
                foreach (var descendant in child.GetSelfAndDescendants(getChildren))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The items below the item that have no children, depth first (the item itself when it has
        /// none).
        /// </summary>
        public static IEnumerable<T> GetLeaves<T>(this T root, Func<T, IEnumerable<T>> getChildren)
        {
            return root.GetSelfAndDescendants(getChildren).Where(item => !getChildren(item).SaveIterate().Any());
        }

        /// <summary>
        /// The item and the items above it, nearest first, as far as getParent gives one.
        /// </summary>
        public static IEnumerable<T> GetSelfAndAncestors<T>(this T item, Func<T, T> getParent) where T : class
        {
            for (var current = item; current != null; current = getParent(current))
            {
                yield return current;
            }
        }

        /// <summary>
        /// Puts the item in place of the first item that matches; false where none does.
        /// </summary>
        public static bool ReplaceFirst<T>(this IList<T> list, Func<T, bool> match, T item)
        {
            for (var i = 0; i < list.Count; i++)
            {
                if (match(list[i]))
                {
                    list[i] = item;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds the item and returns it, so the added item can be kept in one line.
        /// </summary>
        public static TItem AddChained<T, TItem>(this ICollection<T> collection, TItem item) where TItem : T
        {
            collection.Add(item);
            return item;
        }

        /// <summary>
        /// Disposes every item that is disposable and empties the collection.
        /// </summary>
        public static void DisposeItems<T>(this ICollection<T> collection)
        {
            foreach (var item in collection.ToList())
            {
                (item as IDisposable)?.Dispose();
            }

            if (!collection.IsReadOnly)
            {
                collection.Clear();
            }
        }

        /// <summary>
        /// True for null and for a sequence with no element.
        /// </summary>
        public static bool NoneOrNull<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>
        /// True when both sequences hold the same items, in any order.
        /// </summary>
        public static bool HasEqualItems<T>(this IEnumerable<T> source, IEnumerable<T> other)
        {
            return new HashSet<T>(source).SetEquals(other);
        }

        public static T FirstOrDef<T>(this IEnumerable<T> source)
        {
            return source.FirstOrDefault();
        }

        /// <summary>
        /// A new list with the same items.
        /// </summary>
        public static List<T> ShallowCopy<T>(this IEnumerable<T> source)
        {
            return new List<T>(source);
        }

        /// <summary>
        /// The items of the first sequence that the second does not hold, in their order and with
        /// their repeats (Enumerable.Except gives each distinct item once).
        /// </summary>
        public static IEnumerable<T> Except<T>(IEnumerable<T> first, IEnumerable<T> second)
        {
            var excluded = new HashSet<T>(second);
            return first.Where(item => !excluded.Contains(item));
        }

        /// <summary>
        /// Dequeues the items until the queue is empty, the ones enqueued meanwhile included.
        /// </summary>
        public static IEnumerable<T> DequeueAll<T>(this Queue<T> queue)
        {
            while (queue.Count > 0)
            {
                yield return queue.Dequeue();
            }
        }

        /// <summary>
        /// Inserts the item before the first item whose key is greater, so a list sorted by the key
        /// stays sorted; items of equal key keep their order of insertion.
        /// </summary>
        public static void SortedInsert<T, TKey>(this IList<T> list, T item, Func<T, TKey> keySelector, IComparer<TKey> comparer = null)
        {
            comparer ??= Comparer<TKey>.Default;
            var key = keySelector(item);
            var index = 0;
            while (index < list.Count && comparer.Compare(keySelector(list[index]), key) <= 0)
            {
                index++;
            }

            list.Insert(index, item);
        }
    }
}
