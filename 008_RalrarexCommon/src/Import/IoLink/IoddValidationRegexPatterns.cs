/*
 * Regular-expression pattern strings for checking IODD value text by data type. None of them
 * carries ^ or $ anchors, so the code that applies them decides whether a whole value must match.
 */
namespace Ralrarex.Common.Import.IoLink
{
    public static class IoddValidationRegexPatterns
    {
        public static readonly string Bool = "true|false|1|0";
        public static readonly string Float = @"[+-]?\d+(\.\d+)?([eE][+-]?\d+)?|-?INF|NaN";
        public static readonly string Int = @"[+-]?\d+";
        public static readonly string UInt = @"\+?\d+";
        public static readonly string String = @".*";
        /// <summary>
        /// Comma-separated hex bytes, each written as 0x followed by exactly two hex digits with no
        /// spaces, for example 0x0A,0xFF.
        /// </summary>
        public static readonly string OctetString = @"(0x[0-9A-Fa-f][0-9A-Fa-f],)*0x[0-9A-Fa-f][0-9A-Fa-f]";
        public static readonly string Time = @"\d{4}\-\d{2}\-\d{2}(T\d{2}:\d{2}:\d{2}(\.\d{1,3})?)?";
        public static readonly string TimeSpan = @"PT\d+(\.\d{1,3})?S";
        /// <summary>
        /// A span as TimeSpanUtils writes it, with optional signed days, for example 00:00:10.500
        /// or -1 02:00:00.
        /// </summary>
        public static readonly string TimeSpanFixed = @"-?(\d+ )?\d{2}:\d{2}:\d{2}(\.\d{1,3})?";
    }
}
