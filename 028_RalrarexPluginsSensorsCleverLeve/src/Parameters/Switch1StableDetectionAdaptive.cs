/*
 * Exposes switch 1's adaptive stable-detection setting as a long parameter built on the shared
 * StableDetectionAdaptive type. The static builder describes it to the device layer by title,
 * variable id and sub-index 0, and takes its value names from the StableDetectionAdaptiveStates
 * enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1StableDetectionAdaptive : StableDetectionAdaptive, ISwitch1StableDetectionAdaptive
{
    #region Constructors

    public Switch1StableDetectionAdaptive(LongParameter parameter) : base(parameter)
    {

    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The variable id carries the "(SW1)" suffix, so it is kept apart from the same setting on
        // another switch. Apart from that suffix, the builder is set up like the remote-teach
        // builder.
        return new LongParameterBuilder<Switch1StableDetectionAdaptive>()
            .WithTitle("Stable detection adaptive")
            .WithVariableId("Stable detection adaptive (SW1)")
            .WithSubIndex(0)
            .WithStates<StableDetectionAdaptiveStates>();
    }

    #endregion
}
