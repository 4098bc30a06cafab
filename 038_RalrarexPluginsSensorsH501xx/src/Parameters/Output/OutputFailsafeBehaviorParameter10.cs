/*
 * Models one entry of the failsafe-behavior variable as a long-valued device parameter. GetBuilder
 * binds this class to sub-index 10 of "V_FailSafeBehavior", and the constructor wraps the
 * resulting LongParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameter10 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter10
{
    /// <summary>
    /// Only forwards the parameter; all behavior comes from the base class.
    /// </summary>
    public OutputFailsafeBehaviorParameter10( LongParameter parameter )
        : base( parameter ) { }

    /// <summary>
    /// Sub-index 10 keeps this entry apart from its siblings under the same variable ID. The base
    /// States enum gives every sibling the same value set.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputFailsafeBehaviorParameter10>()
                    .WithVariableId( "V_FailSafeBehavior" )
                    .WithSubIndex( 10 )
                    .WithStates<OutputFailsafeBehaviorParameterBase.States>()
                    .WithTitle( "Pin 2 (CH14)" );
}
