using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Temperature;

/// <summary>
///     Represents the temperature Set Point 1 parameter of the device.
/// </summary>
public class Output2TemperatureSetPoint1Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutput2TemperatureSetPoint1Parameter
{
    /// <summary>
    ///     Gets the builder for the <see cref="Output2TemperatureSetPoint1Parameter" />.
    /// </summary>
    /// <returns>A builder with preconfigured values for this parameter.</returns>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The value is read and written as a long under V_A2_SP1_Temperature. No states are
        // listed, so it is handled as a plain number rather than a choice.
        return new LongParameterBuilder<Output2TemperatureSetPoint1Parameter>()
            .WithVariableId("V_A2_SP1_Temperature")
            .WithTitle("Switch point 1");
    }
}
