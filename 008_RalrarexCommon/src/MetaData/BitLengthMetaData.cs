namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// The width of an item in bits.
    /// </summary>
    public class BitLengthMetaData : IMetaData<int>
    {
        public BitLengthMetaData(int bitLength)
        {
            BitLength = bitLength;
        }

        public int BitLength { get; }

        public int Value => BitLength;
    }
}
