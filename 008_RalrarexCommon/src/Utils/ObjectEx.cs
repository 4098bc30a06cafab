/*
 * Extension methods for any object: wrapping an item as a sequence, calling an action on it, and
 * reading or writing public properties by name through reflection. The converters call
 * System.Convert and turn a failed conversion into a debug log entry plus a fallback value instead
 * of an exception. Aggregate unfolds a chain of objects lazily.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Utils
{
    public static class ObjectEx
    {
        private static readonly ILogger Logger = Logging.Logger.Create("DoubleEx");
        /// <summary>
        /// A sequence that holds just this item.
        /// </summary>
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            yield return item;
        }

        /// <summary>
        /// Runs the action on the item; with ?. it runs only for an item that is there.
        /// </summary>
        public static void Do<T>(this T item, Action<T> action)
        {
            action(item);
        }

        /// <summary>
        /// GetProperty matches a public instance or static property by exact, case-sensitive name.
        /// A null obj throws NullReferenceException at GetType.
        /// </summary>
        public static bool HasProperty(this object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName) != null;
        }

        public static TValue GetPropertyValue<TValue>(this object obj, string propertyName)
        {
            // A missing property, a null value or a value of another type all give
            // default(TValue). Reading an int property as long gives 0, because the pattern checks
            // the runtime type and does no conversion.
            return obj.GetType().GetProperty(propertyName)?.GetValue(obj) is TValue value ? value : default(TValue);
        }

        public static void SetPropertyValue<TValue>(this object obj, string propertyName, TValue value)
        {
            // A missing property is silently skipped, but a value the property's type cannot take
            // makes SetValue throw ArgumentException.
            obj.GetType().GetProperty(propertyName)?.SetValue(obj, value);
        }

        public static void SetProperty(this object obj, string propertyName, object value)
        {
            var propertyInfo = obj.GetType().GetProperty(propertyName);
            propertyInfo?.SetValue(obj, value);
        }

        public static long TryConvertToInt64(this object value)
        {
            // Convert.ToInt64 rounds a double to the nearest integer (3.7 gives 4) and turns null
            // into 0. Text that does not parse, such as "abc", throws FormatException, which is
            // logged and gives 0.
            try
            {
                return Convert.ToInt64(value);
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.Message);
                return 0;
            }
        }

        public static float TryConvertToSingle(this object value)
        {
            try
            {
                return Convert.ToSingle(value);
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.Message);
                return 0;
            }
        }

        public static long TryConvertToInt64(this object value, long fallBackValue)
        {
            try
            {
                return Convert.ToInt64(value);
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.Message);
                return fallBackValue;
            }
        }

        public static float TryConvertToSingle(this object value, float fallBackValue)
        {
            try
            {
                return Convert.ToSingle(value);
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.Message);
                return fallBackValue;
            }
        }

        /// <summary>
        /// Convert.ToBoolean accepts "true" and "false" in any case, and treats any non-zero number
        /// as true. A string such as "1" throws and gives false.
        /// </summary>
        public static bool TryConvertToBoolean(this object value)
        {
            try
            {
                return Convert.ToBoolean(value);
            }
            catch (Exception ex)
            {
                Logger.Debug(ex.Message);
                return false;
            }
        }

        public static bool TryConvertToInt64(this object value, out long convertedValue)
        {
            // convertedValue stays 0 on failure. A null value converts to 0 and still returns
            // true.
            convertedValue = 0;

            try
            {
                convertedValue = Convert.ToInt64(value);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Debug(ex, $"Failed converting object to long: {value}");
                return false;
            }
        }

        public static bool TryConvertToSingle(this object value, out float convertedValue)
        {
            convertedValue = 0;

            try
            {
                convertedValue = Convert.ToSingle(value);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Debug(ex, $"Failed converting object to float: {value}");
                return false;
            }
        }

        /// <summary>
        /// Yields the object, then each result of applying the function to the previous result,
        /// stopping at the first null result, which is not yielded. With a function that returns a
        /// node's parent, this yields the node and all its ancestors; each step runs only when the
        /// next item is enumerated.
        /// </summary>
        public static IEnumerable<T> Aggregate<T>(this T obj, Func<T, T> aggregateFunc)
        {
            yield return obj;
            var next = aggregateFunc.Invoke(obj);
            if (next != null)
                foreach (var sub in Aggregate(next, aggregateFunc))
                    yield return sub;
        }
    }
}
