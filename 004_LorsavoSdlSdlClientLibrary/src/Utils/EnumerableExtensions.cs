/*
 * Small list and sequence helpers used for slicing buffers and repeating calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Enumerates the source twice, once to count and once to take, so a sequence that changes
        /// between passes can give odd results.
        /// </summary>
        public static IEnumerable<T> RemoveLast<T>(this IEnumerable<T> @this)
        {
            return @this.Take(@this.Count() - 1);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException on an empty list.
        /// </summary>
        public static void RemoveFirst<T>(this List<T> @this)
        {
            @this.RemoveAt(0);
        }

        /// <summary>
        /// Calls Equals on each element, so a null element throws NullReferenceException.
        /// </summary>
        public static bool ContainsTwiceOrMore<T>(this IEnumerable<T> @this, T value)
        {
            return @this.Count(element => element.Equals(value)) >= 2;
        }

        /// <summary>
        /// Clamps count to the list size: with 5 items and count 8 it returns all 5 and empties the
        /// list.
        /// </summary>
        public static IEnumerable<T> MaxTakeAndRemove<T>(this List<T> @this, int count)
        {
            count = @this.Count < count ? @this.Count : count;
            var result = @this.Take(count).ToList();
            @this.RemoveRange(0, count);
            return result;
        }

        /// <summary>
        /// The cast keeps only the low 32 bits, so counts above int.MaxValue do not carry over.
        /// </summary>
        public static IEnumerable<T> Select<T>(this long count, Func<T> func)
        {
            return ((int)count).Select(func);
        }

        public static IEnumerable<T> Select<T>(this int count, Func<T> func)
        {
            // Lazy: func runs again each time the result is enumerated.
            return Enumerable.Range(0, count).ToList().Select(_ => func.Invoke());
        }
    }
}
