/*
 * Binds output 1's startup state to sub-index 2 of V_InputOutputStartupSettings and wraps the
 * device's LongParameter through the inherited base. Its allowed values come from the inherited
 * CreateStates.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <inheritdoc cref="IOutput1StartupHoldStateParameter"/>
public class Output1StartupHoldStateParameter :
    OutputStartupHoldStateParameterBase,
    IOutput1StartupHoldStateParameter
{
    /// <inheritdoc cref="Output1StartupHoldStateParameter"/>
    public Output1StartupHoldStateParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <inheritdoc cref="GetBuilder()"/>
    public static IDeviceParameterBuilder GetBuilder()
    {
        // This class declares no CreateStates of its own, so the unqualified call resolves to the
        // base class's static method.
        return new LongParameterBuilder<Output1StartupHoldStateParameter>()
            .WithVariableId("V_InputOutputStartupSettings")
            .WithSubIndex(2)
            .WithTitle("Startup state")
            .WithOverwritingStates(CreateStates());
    }
}
