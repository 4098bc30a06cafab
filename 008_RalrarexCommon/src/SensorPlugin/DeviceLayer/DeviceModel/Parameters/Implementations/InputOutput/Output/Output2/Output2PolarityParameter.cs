using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2;

/// <summary>
///     Represents the polarity parameter for output 2.
/// </summary>
public class Output2PolarityParameter(LongParameter parameter) : PolarityParameterBase(parameter), IOutput2PolarityParameter
{
    /// <summary>
    ///     Gets the builder for the <see cref="Output2PolarityParameter" />.
    /// </summary>
    /// <returns>A builder with preconfigured values for this parameter.</returns>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The numbers 0 and 1 are the raw values exchanged with the device under V_A2_NO_NC, so
        // they must match what the device reports. The States members here come from the imported
        // Misc namespace, not from a local enum.
        return new LongParameterBuilder<Output2PolarityParameter>()
            .WithVariableId("V_A2_NO_NC")
            .WithTitle("Switch type")
            .WithState(new DeviceState(0, States.NormallyOpen))
            .WithState(new DeviceState(1, States.NormallyClosed));
    }
}
