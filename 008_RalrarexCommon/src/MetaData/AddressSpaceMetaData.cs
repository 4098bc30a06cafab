namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// The address space the address of an item lies in.
    /// </summary>
    public class AddressSpaceMetaData : IMetaData<int>
    {
        public AddressSpaceMetaData(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
