namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// How a value is shown. Default (no format given) shows a number in decimal and a boolean as
    /// text; Number (the descriptions' "Dec", "Decimal") shows a number in decimal, with the
    /// format's decimal digits when it names them, and a boolean as 0 or 1.
    /// </summary>
    public enum DisplayFormatType
    {
        Default,
        Number,
        Hex,
        Bin,
        /// <summary>
        /// Decimal with the hexadecimal value behind it, e.g. "255 (0xFF)"; shown only.
        /// </summary>
        CombinedDecHex,
        /// <summary>
        /// What the boolean formats show: "true"/"false" or 1/0.
        /// </summary>
        Text,
        BooleanNumber,
    }

    /// <summary>
    /// One way to show a data item's value; two formats are equal when type and decimal digits
    /// are.
    /// </summary>
    public readonly record struct DisplayFormat(DisplayFormatType Type, int? DecimalDigits = null);

    public static class DisplayFormatExtensions
    {
        /// <summary>
        /// Finds the first format of the given type.
        /// </summary>
        public static bool ContainsType(this IEnumerable<DisplayFormat> formats, DisplayFormatType type, out DisplayFormat format)
        {
            foreach (var candidate in formats)
            {
                if (candidate.Type == type)
                {
                    format = candidate;
                    return true;
                }
            }

            format = default;
            return false;
        }
    }

    /// <summary>
    /// The ways a data item's value can be shown, the first one by default.
    /// </summary>
    public class DisplayFormatsMetaData : IMetaData<IEnumerable<DisplayFormat>>
    {
        public DisplayFormatsMetaData(params DisplayFormat[] displayFormats)
        {
            Value = displayFormats;
        }

        public IEnumerable<DisplayFormat> Value { get; }
    }

    /// <summary>
    /// How a menu item's value is shown, as the description names it (e.g. "Dec", "Hex", "Bin").
    /// </summary>
    public class DisplayFormatMetaData : IMetaData<string>
    {
        public DisplayFormatMetaData(string displayFormat)
        {
            Value = displayFormat;
        }

        public string Value { get; }
    }
}
