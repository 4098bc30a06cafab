/*
 * Defines the configuration parameter for sub-index 13 of the shared "V_ChannelConfig" variable,
 * titled "Pin 4 (CH06)". It wraps a LongParameter and exposes a builder typed to this class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;

public class DioChannelConfigurationParameter13 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter13
{
    /// <summary>
    /// Passes the LongParameter to the base class unchanged and adds no state.
    /// </summary>
    public DioChannelConfigurationParameter13( LongParameter parameter ) : base( parameter )
    {}

    /// <summary>
    /// The new modifier hides the base GetBuilder, so the builder it returns creates this subclass.
    /// The state set comes from the base type, so every sub-index offers the same choices.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<DioChannelConfigurationParameter13>()
            .WithVariableId( "V_ChannelConfig" )
            .WithSubIndex( 13 )
            .WithStates<IDioChannelConfigurationParameterBase.States>()
            .WithTitle( "Pin 4 (CH06)" );
}
