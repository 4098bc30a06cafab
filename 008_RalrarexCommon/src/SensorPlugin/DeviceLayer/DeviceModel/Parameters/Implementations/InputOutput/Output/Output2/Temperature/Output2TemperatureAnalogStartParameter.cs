using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Temperature;

/// <summary>
///     Represents the start parameter for output 2 temperature with analog value output.
/// </summary>
public class Output2TemperatureAnalogStartParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutput2TemperatureAnalogStartParameter
{
    /// <summary>
    ///     Gets the builder for the <see cref="Output2TemperatureAnalogStartParameter" />.
    /// </summary>
    /// <returns>A builder with preconfigured values for this parameter.</returns>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The value is stored as a long under V_A2_AnalogStartTemperature. Its title ties it to
        // the low end of the analog range, 0 V on a voltage output or 4 mA on a current output.
        return new LongParameterBuilder<Output2TemperatureAnalogStartParameter>()
            .WithVariableId("V_A2_AnalogStartTemperature")
            .WithTitle("Start (0 V / 4 mA)");
    }
}
