/*
 * Holds one cyclic-update bool, fixed in the constructor, so the IMetaData<bool> Value cannot
 * change after the object is created.
 */
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    public class CyclicUpdateMetaData : IMetaData<bool>
    {
        public CyclicUpdateMetaData(bool cyclicUpdate)
        {
            Value = cyclicUpdate;
        }

        #region Implementation of IMetaData<out bool>

        public bool Value { get; }

        #endregion
    }
}
