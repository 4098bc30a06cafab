namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// How a number is shown.
    /// </summary>
    public enum DisplayFormatType
    {
        Decimal,
        Hexadecimal
    }

    /// <summary>
    /// One way to show a data item's value.
    /// </summary>
    public class DisplayFormat
    {
        public DisplayFormat(DisplayFormatType type)
        {
            Type = type;
        }

        public DisplayFormatType Type { get; }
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
}
