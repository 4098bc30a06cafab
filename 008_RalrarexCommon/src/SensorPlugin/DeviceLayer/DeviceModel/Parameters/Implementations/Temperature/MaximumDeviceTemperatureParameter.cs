/*
 * Wraps a FloatParameter as the maximum device temperature and supplies a builder that sets its
 * variable, sub-index, title, Celsius unit, one-decimal format and 1000 ms update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class MaximumDeviceTemperatureParameter : FloatParameterDecoratorBase, IMaximumDeviceTemperatureParameter
{
    public MaximumDeviceTemperatureParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This reads sub-index 5 of V_DeviceTemp, while the minimum reads sub-index 4 of the same
        // variable, so the two values are told apart only by sub-index.
        return new FloatParameterBuilder<MaximumDeviceTemperatureParameter>()
                .WithVariableId("V_DeviceTemp")
                .WithSubIndex(5)
                .WithTitle("Maximum device temperature")
                .WithUnit(Unit.Celsius)
                .WithNumberFormat(NumberFormat.OneDecimal)
                .WithUpdateIntervalMs(1000);
    }
}
