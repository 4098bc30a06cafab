/*
 * Picks the data item factory and the sensor variable factory for a device description.
 */
using Ralrarex.Common.Flex.DeviceDescription;

namespace Ralrarex.Common.Flex.Devices
{
    public interface IFlexFactorySelector
    {
        IDataItemFactory GetDataItemFactory(FlexDeviceDescription description);
        IFlexSensorVariableFactory GetSensorVariableFactory(FlexDeviceDescription description);
    }
}
