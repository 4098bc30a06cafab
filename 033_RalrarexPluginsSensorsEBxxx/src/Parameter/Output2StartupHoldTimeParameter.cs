/*
 * Describes output 2's hold time in seconds at sub-index 11 of V_InputOutputStartupSettings.
 * Output 1's startup values sit in the same variable at sub-indices 1 to 3.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <inheritdoc cref="IOutput2StartupHoldTimeParameter"/>
public class Output2StartupHoldTimeParameter :
    OutputTimeParameterBase,
    IOutput2StartupHoldTimeParameter
{
    /// <inheritdoc cref="Output2StartupHoldTimeParameter"/>
    public Output2StartupHoldTimeParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <inheritdoc cref="GetBuilder()"/>
    public new static IDeviceParameterBuilder GetBuilder()
    {
        // Hides the inherited static GetBuilder. Apart from type and sub-index it matches output
        // 1's hold-time builder, so a wrong sub-index would address another output's value.
        return new LongParameterBuilder<Output2StartupHoldTimeParameter>()
            .WithVariableId("V_InputOutputStartupSettings")
            .WithSubIndex(11)
            .WithTitle("Hold time")
            .WithUnit(Unit.Second);
    }
}
