/*
 * Binds sub-index 15 of "V_FailSafeBehavior" to a long parameter titled "Pin 4 (CH07)". Its
 * allowed values come from the base class's States enum.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameter15 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter15
{
    /// <summary>
    /// The base class stores the LongParameter that GetBuilder produced.
    /// </summary>
    public OutputFailsafeBehaviorParameter15( LongParameter parameter )
        : base( parameter ) { }

    /// <summary>
    /// Sub-index 15 is the highest entry of "V_FailSafeBehavior" defined among these classes.
    /// Reusing a sub-index would make two classes address the same entry.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputFailsafeBehaviorParameter15>()
                    .WithVariableId( "V_FailSafeBehavior" )
                    .WithSubIndex( 15 )
                    .WithStates<OutputFailsafeBehaviorParameterBase.States>()
                    .WithTitle( "Pin 4 (CH07)" );
}
