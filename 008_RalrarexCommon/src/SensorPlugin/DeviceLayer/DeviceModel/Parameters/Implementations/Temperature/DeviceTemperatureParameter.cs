/*
 * Wraps a FloatParameter as the device temperature reading; GetBuilder chains the builder
 * extension methods to set its id, sub-index, title, unit, number format and update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class DeviceTemperatureParameter : FloatParameterDecoratorBase, IDeviceTemperatureParameter
{
    public DeviceTemperatureParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This shares V_DeviceTemperature sub-index 1 with the long variant; here the value is a
        // float shown with one decimal, for example 23.4 °C.
        return new FloatParameterBuilder<DeviceTemperatureParameter>()
            .WithVariableId("V_DeviceTemperature")
            .WithSubIndex(1)
            .WithTitle("Device temperature")
            .WithUnit(Unit.Celsius)
            .WithNumberFormat(NumberFormat.OneDecimal)
            .WithUpdateIntervalMs(1000);
    }
}
