using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Temperature;

/// <summary>
///     Represents the stop parameter for output 2 temperature with analog value output.
/// </summary>
public class Output2TemperatureAnalogStopParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutput2TemperatureAnalogStopParameter
{
    /// <summary>
    ///     Gets the builder for the <see cref="Output2TemperatureAnalogStopParameter" />.
    /// </summary>
    /// <returns>A builder with preconfigured values for this parameter.</returns>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The class is named Stop but the variable id says End. The id must stay
        // V_A2_AnalogEndTemperature, which pairs with the start value at the 10 V or 20 mA end of
        // the range.
        return new LongParameterBuilder<Output2TemperatureAnalogStopParameter>()
            .WithVariableId("V_A2_AnalogEndTemperature")
            .WithTitle("End (10 V / 20 mA)");
    }
}
