/*
 * Wraps one FlexDeviceDescription so that a sequence of them can be passed to
 * IFlexMaster.ConnectFlexDevice.
 */
using Ralrarex.Common.Flex.DeviceDescription;

namespace Ralrarex.Common.Flex.Devices;

public class FlexDescription
{
    public FlexDescription(FlexDeviceDescription deviceDescription)
    {
        DeviceDescription = deviceDescription;
    }

    public FlexDeviceDescription DeviceDescription { get; }
}
