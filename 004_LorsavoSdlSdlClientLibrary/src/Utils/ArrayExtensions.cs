/*
 * Copies an array without its last element, so {1, 2, 3} becomes {1, 2} and an empty array stays
 * empty.
 */
using System.Linq;

namespace Lorsavo.Sdl.SdlClientLibrary.Utils
{
    public static class ArrayExtensions
    {
        public static T[] RemoveLast<T>(this T[] @this)
        {
            return @this.Take(@this.Length - 1).ToArray();
        }
    }
}
