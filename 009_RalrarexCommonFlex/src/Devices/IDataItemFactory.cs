/*
 * Turns a described variable, together with its device description, or a command into a data item.
 */
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Import.IoLink.DataItem;

namespace Ralrarex.Common.Flex.Devices
{
    public interface IDataItemFactory
    {
        IDataItem CreateDataItem(IFlexVariable variable, FlexDeviceDescription deviceDescription);
        IDataItem CreateCommandItem(IFlexCommand command);
    }
}
