using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    /// <summary>
    /// Whether the parts of a record can be read one by one; otherwise the whole record is read.
    /// </summary>
    public class SubIndexAccessSupportedMetaData : IMetaData<bool>
    {
        public SubIndexAccessSupportedMetaData(bool value)
        {
            Value = value;
        }

        public bool Value { get; }
    }
}
