using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// The length in bytes of a text item.
    /// </summary>
    public class StringLengthMetaData : IMetaData<int>
    {
        public StringLengthMetaData(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
