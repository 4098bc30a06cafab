/*
 * Converts signed and unsigned 64-bit integers, and boxed objects, to text and back with try-style
 * methods. It also compares two texts with ValuesAreEqual and takes a number format.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.Utils
{
    public interface IIntegerInputConverter
    {
        bool TryStringToValue(string valueAsString, out long value);

        bool TryStringToValue(string valueAsString, out ulong value);

        bool TryValueToString(long value, out string valueAsString);

        bool TryValueToString(ulong value, out string valueAsString);

        bool TryValueToString(object value, out string valueAsString);

        bool ValuesAreEqual(string valueAsString1, string valueAsString2);

        void SetNumberFormat(NumberFormat numberFormat);
    }
}
