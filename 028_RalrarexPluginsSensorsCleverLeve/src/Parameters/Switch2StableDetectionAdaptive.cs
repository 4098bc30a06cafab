/*
 * Describes switch 2's stable-detection-adaptive setting as a long parameter on the
 * StableDetectionAdaptive base. The static builder gives its title, variable id and sub-index, and
 * draws its states from a type instead of a hand-written list.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch2StableDetectionAdaptive : StableDetectionAdaptive, ISwitch2StableDetectionAdaptive
{
    public Switch2StableDetectionAdaptive(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This builder follows the same pattern as the remote-teach builder: sub-index 0 and
        // states from a type argument. Only the title, the variable id string and
        // StableDetectionAdaptiveStates set it apart.
        return new LongParameterBuilder<Switch2StableDetectionAdaptive>()
            .WithTitle("Stable detection adaptive")
            .WithVariableId("Stable detection adaptive (SW2)")
            .WithSubIndex(0)
            .WithStates<StableDetectionAdaptiveStates>();
    }
}
