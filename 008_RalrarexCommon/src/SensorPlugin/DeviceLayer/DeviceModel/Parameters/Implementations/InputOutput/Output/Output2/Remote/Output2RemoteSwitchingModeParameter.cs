using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output2.Remote;

/// <summary>
///     Represents the switching mode parameter for remote output 2.
/// </summary>
public class Output2RemoteSwitchingModeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IOutput2RemoteSwitchingModeParameter
{
    /// <summary>
    ///     The state encapsulates values of available switching modes.
    /// </summary>
    public enum States
    {
        /// <summary>
        ///     The switch is opened.
        /// </summary>
        Opened,

        /// <summary>
        ///     The switch is closed.
        /// </summary>
        Closed
    }

    /// <summary>
    ///     Gets the builder for the <see cref="Output2RemoteSwitchingModeParameter" />.
    /// </summary>
    /// <returns>A builder with preconfigured values for this parameter.</returns>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The variable id is V_A2_AnalogMode, although this class models an open or closed
        // switching mode. WithOverwritingStates is used where the others call WithState, and 0 and
        // 1 must match the raw device values for the local Opened and Closed members.
        return new LongParameterBuilder<Output2RemoteSwitchingModeParameter>()
            .WithVariableId("V_A2_AnalogMode")
            .WithTitle("Mode")
            .WithOverwritingStates(
                new DeviceState(0, States.Opened),
                new DeviceState(1, States.Closed)
            );
    }
}
