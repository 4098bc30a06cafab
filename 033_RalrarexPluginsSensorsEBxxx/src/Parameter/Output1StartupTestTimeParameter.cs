/*
 * Describes output 1's test time in seconds at sub-index 3 of V_InputOutputStartupSettings, next
 * to the hold time at 1 and the startup state at 2.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <inheritdoc cref="IOutput1StartupTestTimeParameter"/>
public class Output1StartupTestTimeParameter :
    OutputTimeParameterBase,
    IOutput1StartupTestTimeParameter
{
    /// <inheritdoc cref="Output1StartupTestTimeParameter"/>
    public Output1StartupTestTimeParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <inheritdoc cref="GetBuilder()"/>
    public new static IDeviceParameterBuilder GetBuilder()
    {
        // Hides the inherited static GetBuilder. Only the sub-index and title differ from output
        // 1's hold-time builder, so the sub-index is what tells the two entries apart.
        return new LongParameterBuilder<Output1StartupTestTimeParameter>()
            .WithVariableId("V_InputOutputStartupSettings")
            .WithSubIndex(3)
            .WithTitle("Test time")
            .WithUnit(Unit.Second);
    }
}
