namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// The bit position of an item inside the value of its parent item.
    /// </summary>
    public class BitOffsetMetaData : IMetaData<int>
    {
        public BitOffsetMetaData(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
