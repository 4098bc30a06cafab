/*
 * Creates an IFactoryResetStrategy from a Flex sensor, its variable sync engine and the device
 * model, so callers depend only on the factory.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.FactoryResetHandling;

public interface IFlexFactoryResetStrategyFactory
{
    IFactoryResetStrategy Create(
        IFlexSensor sensor,
        IVariableSyncEngine syncEngine,
        IDeviceModel deviceModel
    );
}
