/*
 * Describes output 1's hold time in seconds at sub-index 1 of V_InputOutputStartupSettings. That
 * variable also holds the startup state at sub-index 2 and the test time at 3.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter;

/// <inheritdoc cref="IOutput1StartupHoldTimeParameter"/>
public class Output1StartupHoldTimeParameter :
    OutputTimeParameterBase,
    IOutput1StartupHoldTimeParameter
{
    /// <inheritdoc cref="Output1StartupHoldTimeParameter"/>
    public Output1StartupHoldTimeParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    /// <inheritdoc cref="GetBuilder()"/>
    public new static IDeviceParameterBuilder GetBuilder()
    {
        // Declared new, so it hides the static GetBuilder inherited from OutputTimeParameterBase.
        // Callers that name this class get this configuration: a seconds unit and no states list.
        return new LongParameterBuilder<Output1StartupHoldTimeParameter>()
            .WithVariableId("V_InputOutputStartupSettings")
            .WithUnit(Unit.Second)
            .WithTitle("Hold time")
            .WithSubIndex(1);
    }
}
