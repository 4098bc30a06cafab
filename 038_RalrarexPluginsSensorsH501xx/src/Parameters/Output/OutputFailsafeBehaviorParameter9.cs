/*
 * Defines the failsafe-behavior setting at sub-index 9 of V_FailSafeBehavior. It wraps a
 * LongParameter through the shared base, so it offers the same three States choices as its
 * siblings.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameter9(LongParameter parameter)
    : OutputFailsafeBehaviorParameterBase(parameter), IOutputFailsafeBehaviorParameter9
{
    /// <summary>
    /// WithStates&lt;States&gt; uses the enum inherited from the base class. The hard-coded title
    /// matches GetTitle(4, 4), because D2 pads channel 4 to "04".
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputFailsafeBehaviorParameter9>()
            .WithVariableId("V_FailSafeBehavior")
            .WithSubIndex(9)
            .WithStates<States>()
            .WithTitle(
                "Pin 4 (CH04)");
}
