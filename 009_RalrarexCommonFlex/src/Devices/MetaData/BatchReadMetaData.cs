/*
 * Holds one batch-read bool flag, set only in the constructor and exposed unchanged as the
 * IMetaData<bool> Value.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    public class BatchReadMetaData : IMetaData<bool>
    {
        public BatchReadMetaData(bool batchRead)
        {
            Value = batchRead;
        }

        #region Implementation of IMetaData<out bool>

        public bool Value { get; }

        #endregion
    }
}
