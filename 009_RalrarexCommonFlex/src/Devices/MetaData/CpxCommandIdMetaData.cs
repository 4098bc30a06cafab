/*
 * Holds one command id string, set only in the constructor and returned unchanged, null included,
 * as the IMetaData<string> Value.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    public class CpxCommandIdMetaData : IMetaData<string>
    {
        public CpxCommandIdMetaData(string id)
        {
            Value = id;
        }

        #region Implementation of IMetaData<out string>

        public string Value { get; }

        #endregion
    }
}
