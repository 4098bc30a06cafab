using System;
using System.Globalization;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Conversions of boxed values, as the tables read the values of their items.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Converts the value to T; false for null, a value of another kind (text that is no
        /// number), one out of T's range, or one with a fraction for an integral T.
        /// </summary>
        public static bool TryConvert<T>(this object value, out T result)
        {
            result = default;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (value == null)
            {
                return false;
            }

            if (value is T typed)
            {
                result = typed;
                return true;
            }

            var isIntegral = target != typeof(float) && target != typeof(double) && target != typeof(decimal) && target.IsPrimitive;
            try
            {
                if (isIntegral && value is float or double or decimal && Convert.ToDecimal(value, CultureInfo.InvariantCulture) % 1 != 0)
                {
                    return false;
                }

                result = (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception e) when (e is FormatException or OverflowException or InvalidCastException)
            {
                return false;
            }
        }

        /// <summary>
        /// True for the boxed numeric types (integers, float, double, decimal).
        /// </summary>
        public static bool IsNumericValue(this object value)
        {
            return value is sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal;
        }
    }
}
