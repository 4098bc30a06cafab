using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Import.DataItem
{
    /// <summary>
    /// The identifier of a data item, unique within its device.
    /// </summary>
    public class IdMetaData : IMetaData<string>
    {
        public IdMetaData(string id)
        {
            Value = id;
        }

        public string Value { get; }
    }
}
