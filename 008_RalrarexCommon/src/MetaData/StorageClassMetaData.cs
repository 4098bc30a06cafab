using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Common.MetaData
{
    /// <summary>
    /// Where the device keeps a data item's value (volatile or non-volatile memory).
    /// </summary>
    public class StorageClassMetaData : IMetaData<StorageClass>
    {
        public StorageClassMetaData(StorageClass storageClass)
        {
            Value = storageClass;
        }

        public StorageClass Value { get; }
    }
}
