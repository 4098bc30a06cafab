/*
 * Builds the sub-index 11 entry of "V_FailSafeBehavior" as a long parameter. It is titled "Pin 4
 * (CH05)" and takes its allowed states from the shared base enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameter11 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter11
{
    /// <summary>
    /// A LongParameter built by GetBuilder arrives here, and the base class keeps it.
    /// </summary>
    public OutputFailsafeBehaviorParameter11( LongParameter parameter )
        : base( parameter ) { }

    /// <summary>
    /// Changing the sub-index or the variable ID would point this class at a different device
    /// entry. The title only labels the entry.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputFailsafeBehaviorParameter11>()
                    .WithVariableId( "V_FailSafeBehavior" )
                    .WithSubIndex( 11 )
                    .WithStates<OutputFailsafeBehaviorParameterBase.States>()
                    .WithTitle( "Pin 4 (CH05)" );
}
