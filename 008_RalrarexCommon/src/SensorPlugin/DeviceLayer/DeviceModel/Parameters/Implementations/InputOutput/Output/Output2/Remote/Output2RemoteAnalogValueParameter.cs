using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Remote;

/// <summary>
///     Represents the remote analog value parameter for output 2.
/// </summary>
public class Output2RemoteAnalogValueParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutput2RemoteAnalogValueParameter
{
    /// <summary>
    ///     Gets the builder for the <see cref="Output2RemoteAnalogValueParameter" />.
    /// </summary>
    /// <returns>A builder with preconfigured values for this parameter.</returns>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The remote analog value is stored as a long under V_A2_RemoteAnalog. No states are
        // attached, so this builder puts no fixed set of choices on it.
        return new LongParameterBuilder<Output2RemoteAnalogValueParameter>()
            .WithVariableId("V_A2_RemoteAnalog")
            .WithTitle("Remote value");
    }
}
