/*
 * Converts the IODD default value text of data items into typed values. Every typed overload
 * except the string one goes through Parse. Parse gives the type's default (null for these
 * nullable results) when the text is null or empty, and otherwise trims it first. Malformed
 * numeric or hex text throws instead of giving null.
 */
using System;
using System.Globalization;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Devices.IoLink.Variables
{
    /// <summary>
    /// Turns the IODD default value text of a data item into the variable's value type; an item
    /// without a default gives null.
    /// </summary>
    public static class DefaultValueConverter
    {
        public static bool? GetDefaultValue(BooleanItem item)
        {
            // Only "1" or "true" in any case gives true; any other non-empty text, such as "0" or
            // "yes", gives false rather than failing.
            return Parse<bool?>(item, v => v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase));
        }

        public static long? GetDefaultValue(IntegerItem item)
        {
            return Parse<long?>(item, v => long.Parse(v, CultureInfo.InvariantCulture));
        }

        public static ulong? GetDefaultValue(UIntegerItem item)
        {
            return Parse<ulong?>(item, v => ulong.Parse(v, CultureInfo.InvariantCulture));
        }

        public static float? GetDefaultValue(FloatItem item)
        {
            return Parse<float?>(item, v => float.Parse(v, NumberStyles.Float, CultureInfo.InvariantCulture));
        }

        public static string GetDefaultValue(StringItem item)
        {
            // Returned as is, untrimmed, and an empty default stays empty instead of becoming
            // null.
            return item.DefaultValue;
        }

        /// <summary>
        /// IODD octet strings are hex text, with or without a leading 0x.
        /// </summary>
        public static byte[] GetDefaultValue(OctetStringItem item)
        {
            // For example, "0x0A1B" gives the bytes 0x0A and 0x1B; an odd count of hex digits
            // throws.
            return Parse(item, v => Convert.FromHexString(v.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? v.Substring(2) : v));
        }

        public static DateTime? GetDefaultValue(TimeItem item)
        {
            return Parse<DateTime?>(item, v => TimeUtils.ParseFromIoddFormat(v));
        }

        public static TimeSpan? GetDefaultValue(TimeSpanItem item)
        {
            return Parse<TimeSpan?>(item, v => TimeSpanUtils.ParseFromIoddFormat(v));
        }

        private static T Parse<T>(DataItemBase item, Func<string, T> parse)
        {
            return string.IsNullOrEmpty(item.DefaultValue) ? default : parse(item.DefaultValue.Trim());
        }
    }
}
