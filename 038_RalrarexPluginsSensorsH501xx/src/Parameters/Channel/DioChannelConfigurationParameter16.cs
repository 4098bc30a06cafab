/*
 * Defines the configuration parameter for sub-index 16 of "V_ChannelConfig", titled "Pin 2
 * (CH17)". It follows the pattern of the other even sub-indexes shown, which are labelled Pin 2.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;

public class DioChannelConfigurationParameter16 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter16
{
    /// <summary>
    /// Passes the LongParameter to the base class unchanged and adds nothing of its own.
    /// </summary>
    public DioChannelConfigurationParameter16( LongParameter parameter ) : base( parameter )
    {}

    /// <summary>
    /// Hides the base GetBuilder. The title's channel number (CH17) is its own literal and is not
    /// worked out from the sub-index.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<DioChannelConfigurationParameter16>()
            .WithVariableId( "V_ChannelConfig" )
            .WithSubIndex( 16 )
            .WithStates<IDioChannelConfigurationParameterBase.States>()
            .WithTitle( "Pin 2 (CH17)" );
}
