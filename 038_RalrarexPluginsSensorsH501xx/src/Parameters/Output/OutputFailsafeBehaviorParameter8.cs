/*
 * Defines the failsafe-behavior setting stored at sub-index 8 of V_FailSafeBehavior. It wraps a
 * LongParameter through the shared base, which provides the States enum and decorator wiring.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameter8(LongParameter parameter)
    : OutputFailsafeBehaviorParameterBase(parameter), IOutputFailsafeBehaviorParameter8
{
    /// <summary>
    /// The sub-index and the channel in the title differ (8 versus CH13), so each class sets its
    /// own title. GetTitle(2, 13) would produce the same text.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputFailsafeBehaviorParameter8>()
            .WithVariableId("V_FailSafeBehavior")
            .WithSubIndex(8)
            .WithStates<States>()
            .WithTitle(
                "Pin 2 (CH13)");
}
