using System.Collections.Generic;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.Loader.V1_1_3;

namespace Ralrarex.Common.Import.IoLink.DataItem
{
    /// <summary>
    /// A number item; its value ranges from the description are gathered in Ranges and turned into
    /// the item's Range by RangeBuilder.
    /// </summary>
    public abstract class NumericalItemBase : DataItemBase
    {
        protected NumericalItemBase(string id, DataType dataType) : base(id, dataType)
        {
        }

        /// <summary>
        /// Filled by the code that builds the item; an empty list means no range was given.
        /// </summary>
        public List<ValueRange> Ranges { get; } = new List<ValueRange>();

        public abstract bool IsSigned { get; }
    }

    /// <summary>
    /// Signed; the bit length is taken from the type's bitLength attribute.
    /// </summary>
    public class IntegerItem : NumericalItemBase
    {
        private readonly int _bitLength;

        public IntegerItem(string id, IntegerT integerT) : base(id, DataType.Integer)
        {
            _bitLength = integerT.bitLength;
        }

        public override int BitLength => _bitLength;
        public override bool IsSigned => true;
    }

    public class UIntegerItem : NumericalItemBase
    {
        private readonly int _bitLength;

        public UIntegerItem(string id, UIntegerT uIntegerT) : base(id, DataType.UInteger)
        {
            _bitLength = uIntegerT.bitLength;
        }

        public override int BitLength => _bitLength;
        public override bool IsSigned => false;
    }

    public class FloatItem : NumericalItemBase
    {
        public FloatItem(string id, Float32T float32T) : base(id, DataType.Float)
        {
        }

        /// <summary>
        /// Always 32 bits, whatever the description says.
        /// </summary>
        public override int BitLength => 32;
        public override bool IsSigned => true;
    }
}
