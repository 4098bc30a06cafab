/*
 * Defines the failsafe-behavior setting stored at sub-index 7 of the V_FailSafeBehavior variable.
 * It wraps a LongParameter through the shared base class, which supplies the three-value States
 * choice.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameter7(LongParameter parameter)
    : OutputFailsafeBehaviorParameterBase(parameter), IOutputFailsafeBehaviorParameter7
{
    /// <summary>
    /// Each call returns a new builder. Because States is nested in
    /// OutputFailsafeBehaviorParameterBase, it resolves here without qualification. The literal
    /// title equals GetTitle(4, 3).
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputFailsafeBehaviorParameter7>()
            .WithVariableId("V_FailSafeBehavior")
            .WithSubIndex(7)
            .WithStates<States>()
            .WithTitle(
                "Pin 4 (CH03)");
}
