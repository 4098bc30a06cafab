/*
 * Defines the configuration parameter for sub-index 15 of "V_ChannelConfig", titled "Pin 4
 * (CH07)". Like sub-indexes 3 and 13, this odd sub-index is labelled Pin 4.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;

public class DioChannelConfigurationParameter15 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter15
{
    /// <summary>
    /// Passes the LongParameter to the base class unchanged, so reads and writes go through the
    /// base type.
    /// </summary>
    public DioChannelConfigurationParameter15( LongParameter parameter ) : base( parameter )
    {}

    /// <summary>
    /// The builder is generic over this class, so it creates a DioChannelConfigurationParameter15.
    /// Sub-index 15 picks this entry out of the shared variable, and the title is the label shown
    /// for it.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<DioChannelConfigurationParameter15>()
            .WithVariableId( "V_ChannelConfig" )
            .WithSubIndex( 15 )
            .WithStates<IDioChannelConfigurationParameterBase.States>()
            .WithTitle( "Pin 4 (CH07)" );
}
