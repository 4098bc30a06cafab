using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices.ConfigBus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus;

/// <summary>
/// Picks the ConfigBus FlexTop model for a ConfigBus sensor behind the plugin's direct USB
/// interface (the one kind of ConfigBus sensor it connects).
/// </summary>
public class FlexTemperatureConfigBusDeviceModelTypeProvider : IDeviceModelTypeProvider
{
    private readonly Common.Flex.Devices.IFlexDeviceManager _flexDeviceManager;

    public FlexTemperatureConfigBusDeviceModelTypeProvider(Common.Flex.Devices.IFlexDeviceManager flexDeviceManager)
    {
        _flexDeviceManager = flexDeviceManager;
    }

    public Type GetDeviceModelType(ISensor sensor)
    {
        return sensor is ConfigBusSensor configBusSensor
               && _flexDeviceManager.GetConnectedFlexMaster(configBusSensor) is Connection.FlexDirectUsbMaster
            ? typeof(FlexTopConfigBusDeviceModel)
            : null;
    }
}
