/*
 * Defines the configuration parameter for sub-index 14 of "V_ChannelConfig", titled "Pin 2
 * (CH16)". It uses the same base wrapper and the same state set as the other channel configuration
 * parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;

public class DioChannelConfigurationParameter14 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter14
{
    /// <summary>
    /// Passes the LongParameter to the base class unchanged and keeps no state of its own.
    /// </summary>
    public DioChannelConfigurationParameter14( LongParameter parameter ) : base( parameter )
    {}

    /// <summary>
    /// Hides the base GetBuilder. Only the sub-index and the title tell this entry apart from its
    /// siblings; the variable id and the state set are shared.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<DioChannelConfigurationParameter14>()
            .WithVariableId( "V_ChannelConfig" )
            .WithSubIndex( 14 )
            .WithStates<IDioChannelConfigurationParameterBase.States>()
            .WithTitle( "Pin 2 (CH16)" );
}
