/*
 * Describes output 2's mode as sub-index 13 of V_InputOutputSettings, beside its function at
 * sub-index 12. Unlike the function parameter it declares no states of its own, so the inherited
 * CreateStates supplies the overwriting list.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <inheritdoc cref="IOutput2ModeParameter"/>
public class Output2ModeParameter :
    OutputModeParameterBase,
    IOutput2ModeParameter
{
    /// <inheritdoc cref="Output2ModeParameter"/>
    public Output2ModeParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <inheritdoc cref="GetBuilder()"/>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Output2ModeParameter>()
            .WithVariableId("V_InputOutputSettings")
            .WithSubIndex(13)
            .WithTitle("Mode")
            .WithOverwritingStates(CreateStates());
    }
}
