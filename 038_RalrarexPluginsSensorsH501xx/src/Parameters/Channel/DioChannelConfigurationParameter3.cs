/*
 * Defines the configuration parameter for sub-index 3 of "V_ChannelConfig", titled "Pin 4 (CH01)".
 * Its structure matches the other channel configuration parameters.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel;

public class DioChannelConfigurationParameter3 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter3
{
    /// <summary>
    /// Passes the LongParameter to the base class unchanged and adds no fields.
    /// </summary>
    public DioChannelConfigurationParameter3( LongParameter parameter ) : base( parameter )
    {}

    /// <summary>
    /// Hides the base GetBuilder. Sub-index 3 selects this entry, and the CH01 label is a literal
    /// that does not follow from the sub-index.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<DioChannelConfigurationParameter3>()
            .WithVariableId( "V_ChannelConfig" )
            .WithSubIndex( 3 )
            .WithStates<IDioChannelConfigurationParameterBase.States>()
            .WithTitle( "Pin 4 (CH01)" );
}
