namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// The address (slot, register or memory address) of an item on its device.
    /// </summary>
    public class AddressMetaData : IMetaData<int>
    {
        public AddressMetaData(int value)
        {
            Value = value;
        }

        public int Value { get; }
    }
}
