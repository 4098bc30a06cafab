/*
 * Maps sub-index 12 of "V_FailSafeBehavior" to a typed long parameter labelled "Pin 2 (CH15)". Its
 * builder creates the LongParameter that the constructor hands to the shared base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Output;

public class OutputFailsafeBehaviorParameter12 : OutputFailsafeBehaviorParameterBase, IOutputFailsafeBehaviorParameter12
{
    /// <summary>
    /// Has no logic of its own; it exists so the builder's generic type argument can produce this
    /// class.
    /// </summary>
    public OutputFailsafeBehaviorParameter12( LongParameter parameter )
        : base( parameter ) { }

    /// <summary>
    /// The titles alternate between Pin 2 and Pin 4 across sub-indices 10 to 15, so sub-index 12
    /// reuses Pin 2 with channel CH15.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<OutputFailsafeBehaviorParameter12>()
                    .WithVariableId( "V_FailSafeBehavior" )
                    .WithSubIndex( 12 )
                    .WithStates<OutputFailsafeBehaviorParameterBase.States>()
                    .WithTitle( "Pin 2 (CH15)" );
}
