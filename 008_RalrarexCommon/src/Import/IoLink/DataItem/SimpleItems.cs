using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.IoLink.DataItem
{
    public class BooleanItem : DataItemBase
    {
        public BooleanItem(string id) : base(id, DataType.Boolean)
        {
        }

        public override int BitLength => 1;
    }

    /// <summary>
    /// A text of fixed length in bytes.
    /// </summary>
    public class StringItem : DataItemBase
    {
        public enum EncodingEnum
        {
            UTF8,
            ASCII,
            /// <summary>
            /// The encodings other descriptions name (Flex): none given, or Windows-1252.
            /// </summary>
            NotSpecified,
            Windows1252,
        }

        public StringItem(string id, StringT stringT) : base(id, DataType.String)
        {
            FixedLength = stringT.fixedLength;
            Encoding = stringT.encoding == CharacterEncodingT.USASCII ? EncodingEnum.ASCII : EncodingEnum.UTF8;
        }

        public int FixedLength { get; }
        public EncodingEnum Encoding { get; }
        public override int BitLength => FixedLength * 8;
    }

    public class OctetStringItem : DataItemBase
    {
        public OctetStringItem(string id, OctetStringT octetStringT) : base(id, DataType.OctetString)
        {
            FixedLength = octetStringT.fixedLength;
        }

        public int FixedLength { get; }
        public override int BitLength => FixedLength * 8;
    }

    /// <summary>
    /// A time stamp: 32 bits of seconds and 32 bits of fractions of a second.
    /// </summary>
    public class TimeItem : DataItemBase
    {
        public TimeItem(string id) : base(id, DataType.Time)
        {
        }

        public override int BitLength => 64;
    }

    public class TimeSpanItem : DataItemBase
    {
        public TimeSpanItem(string id) : base(id, DataType.TimeSpan)
        {
        }

        public override int BitLength => 64;
    }

    /// <summary>
    /// Stands for a data type the import does not know; its text names what was found.
    /// </summary>
    public class UnknownItem : DataItemBase
    {
        public UnknownItem(string id, string typeText) : base(id, DataType.Undefined)
        {
            TypeText = typeText;
        }

        public string TypeText { get; }
        public override int BitLength => 0;
    }
}
