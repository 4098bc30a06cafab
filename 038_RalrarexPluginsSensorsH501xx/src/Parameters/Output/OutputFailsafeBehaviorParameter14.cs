/*
 * Represents sub-index 14 of "V_FailSafeBehavior" as a typed long parameter titled "Pin 2 (CH16)".
 * Its builder produces the LongParameter that the constructor passes to the shared base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameter14 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter14
{
    /// <summary>
    /// Passes the parameter through unchanged; the base class keeps it.
    /// </summary>
    public OutputFailsafeBehaviorParameter14( LongParameter parameter )
        : base( parameter ) { }

    /// <summary>
    /// Like its siblings, this entry differs from them only in sub-index and title. Variable ID and
    /// States enum are the same across sub-indices 10 to 15.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputFailsafeBehaviorParameter14>()
                    .WithVariableId( "V_FailSafeBehavior" )
                    .WithSubIndex( 14 )
                    .WithStates<OutputFailsafeBehaviorParameterBase.States>()
                    .WithTitle( "Pin 2 (CH16)" );
}
