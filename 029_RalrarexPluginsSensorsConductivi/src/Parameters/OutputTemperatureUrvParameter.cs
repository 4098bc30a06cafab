/*
 * Wraps a float parameter and builds its description, which is sub-index 2 of V_MediaTemp, titled
 * as the temperature at 20 mA.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class OutputTemperatureUrvParameter : FloatParameterDecoratorBase, IOutputTemperatureUrvParameter
{
    public OutputTemperatureUrvParameter(FloatParameter parameter) : base(parameter) { }

    /// <summary>
    /// Factor 0.01 scales the raw value, so a raw 2500 is shown as 25. No unit is set.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new FloatParameterBuilder<OutputTemperatureUrvParameter>()
            .WithVariableId("V_MediaTemp")
            .WithSubIndex(2)
            .WithFactor(0.01)
            .WithTitle("Temperature @ 20 mA");
}
