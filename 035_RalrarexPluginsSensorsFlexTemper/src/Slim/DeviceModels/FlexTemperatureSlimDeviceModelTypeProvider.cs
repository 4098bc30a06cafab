/*
 * Picks the device model class for a sensor from its DeviceId when it is a SlimSensor, and returns
 * null otherwise.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices.Slim;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;

/// <summary>
///     Specifies proper <see cref="IDeviceModel" /> implementation for given <see cref="ISensor" />.
/// </summary>
public class FlexTemperatureSlimDeviceModelTypeProvider : IDeviceModelTypeProvider {
    /// <inheritdoc />
    public Type GetDeviceModelType(ISensor sensor) {
        // For example, a SlimSensor with DeviceId 3 gets FlexTop2203DeviceModel, while DeviceId 5
        // or any non-SlimSensor falls to the discard and gets null.
        return sensor switch {
            SlimSensor { DeviceId: 2 } => typeof(FlexTop2202DeviceModel),
            SlimSensor { DeviceId: 3 } => typeof(FlexTop2203DeviceModel),
            SlimSensor { DeviceId: 4 } => typeof(FlexTop2204DeviceModel),
            SlimSensor { DeviceId: 34 } => typeof(Te2Ter8DeviceModel),
            _ => null
        };
    }
}
