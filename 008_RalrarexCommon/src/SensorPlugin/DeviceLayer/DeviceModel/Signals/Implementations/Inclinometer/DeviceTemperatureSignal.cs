/*
 * Decorates a numeric signal for an inclinometer's device temperature and supplies its
 * preconfigured builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Inclinometer;

/// <summary>
/// The device temperature an inclinometer sends (object 6511h), in °C.
/// </summary>
public class DeviceTemperatureSignal(NumericSignal numericSignal) : NumericSignalDecoratorBase(numericSignal)
{
    public static IDeviceSignalBuilder GetBuilder()
    {
        // Each call returns a new builder with id, title and Celsius unit; WithUnit works because
        // NumericSignalBuilder is an INumericSignalBuilder.
        return new NumericSignalBuilder<DeviceTemperatureSignal>()
            .WithId("6511_Device temperature")
            .WithTitle("Device temperature")
            .WithUnit(Unit.Celsius);
    }
}
