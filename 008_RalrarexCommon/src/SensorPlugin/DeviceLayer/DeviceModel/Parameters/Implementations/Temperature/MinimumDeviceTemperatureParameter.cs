/*
 * Wraps a FloatParameter as the minimum device temperature and supplies a builder that sets its
 * variable, sub-index, title, Celsius unit, one-decimal format and 1000 ms update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class MinimumDeviceTemperatureParameter : FloatParameterDecoratorBase, IMinimumDeviceTemperatureParameter
{
    public MinimumDeviceTemperatureParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This reads sub-index 4 of V_DeviceTemp, while the maximum reads sub-index 5 of the same
        // variable, so the two values are told apart only by sub-index.
        return new FloatParameterBuilder<MinimumDeviceTemperatureParameter>()
                .WithVariableId("V_DeviceTemp")
                .WithSubIndex(4)
                .WithTitle("Minimum device temperature")
                .WithUnit(Unit.Celsius)
                .WithNumberFormat(NumberFormat.OneDecimal)
                .WithUpdateIntervalMs(1000);
    }
}
