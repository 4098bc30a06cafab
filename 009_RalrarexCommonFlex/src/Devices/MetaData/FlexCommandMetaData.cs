/*
 * Attaches an IFlexCommand to an item as metadata; the ModBus factory turns an unsigned item
 * carrying it into a variable whose writes send this command.
 */
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.MetaData;

namespace Ralrarex.Common.Flex.Devices.MetaData
{
    public class FlexCommandMetaData : IMetaData<IFlexCommand>
    {
        public FlexCommandMetaData(IFlexCommand commandInfo)
        {
            Value = commandInfo;
        }

        #region Implementation of IMetaData<out IFlexCommand>

        public IFlexCommand Value { get; }

        #endregion
    }
}
