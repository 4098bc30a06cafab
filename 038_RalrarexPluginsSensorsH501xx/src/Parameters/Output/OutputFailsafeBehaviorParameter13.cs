/*
 * Declares the "V_FailSafeBehavior" entry at sub-index 13 as a long parameter. It uses the base
 * class's States for its values and the title "Pin 4 (CH06)".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameter13 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter13
{
    /// <summary>
    /// Only passes the built LongParameter on to the base class.
    /// </summary>
    public OutputFailsafeBehaviorParameter13( LongParameter parameter )
        : base( parameter ) { }

    /// <summary>
    /// Sub-index 13 identifies which element of the shared variable this class reads and writes.
    /// The State values are shared with the other output pins.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputFailsafeBehaviorParameter13>()
                    .WithVariableId( "V_FailSafeBehavior" )
                    .WithSubIndex( 13 )
                    .WithStates<OutputFailsafeBehaviorParameterBase.States>()
                    .WithTitle( "Pin 4 (CH06)" );
}
