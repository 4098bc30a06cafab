using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Temperature;

/// <summary>
///     Represents the temperature Set Point 2 parameter of the device.
/// </summary>
public class Output2TemperatureSetPoint2Parameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutput2TemperatureSetPoint2Parameter
{
    /// <summary>
    ///     Gets the builder for the <see cref="Output2TemperatureSetPoint2Parameter" />.
    /// </summary>
    /// <returns>A builder with preconfigured values for this parameter.</returns>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // This is the second switch point, kept under V_A2_SP2_Temperature. Its builder is
        // configured exactly like the first, and only the id and title tell the two apart.
        return new LongParameterBuilder<Output2TemperatureSetPoint2Parameter>()
            .WithVariableId("V_A2_SP2_Temperature")
            .WithTitle("Switch point 2");
    }
}
