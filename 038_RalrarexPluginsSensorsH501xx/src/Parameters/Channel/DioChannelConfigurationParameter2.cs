/*
 * Defines the configuration parameter for sub-index 2 of "V_ChannelConfig", titled "Pin 2 (CH10)".
 * It pairs a base-class wrapper with a builder typed to this class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;

public class DioChannelConfigurationParameter2 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter2
{
    /// <summary>
    /// Passes the LongParameter to the base class unchanged and keeps no extra state.
    /// </summary>
    public DioChannelConfigurationParameter2( LongParameter parameter ) : base( parameter )
    {}

    /// <summary>
    /// The new static method hides the base GetBuilder. It shares the variable id and the state set
    /// with its siblings, and only sub-index 2 and the title are specific to this class.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<DioChannelConfigurationParameter2>()
            .WithVariableId( "V_ChannelConfig" )
            .WithSubIndex( 2 )
            .WithStates<IDioChannelConfigurationParameterBase.States>()
            .WithTitle( "Pin 2 (CH10)" );
}
