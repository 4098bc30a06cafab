/*
 * Gives one long-valued channel configuration parameter its own type and a static builder that
 * describes it to the device model. The constructor passes the LongParameter to the base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel
{
    public interface IDioChannelConfigurationParameter10 : ILongParameter
    {
    }

    /// <summary>
    /// S19.D1 = 'V_ChannelConfig' - Pin 2 (CH14).
    /// </summary>
    public class DioChannelConfigurationParameter10 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter10
    {
        public DioChannelConfigurationParameter10(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Every channel class uses 'V_ChannelConfig', so sub-index 10 alone tells this entry apart
        /// and must stay unique among them.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DioChannelConfigurationParameter10>().WithVariableId("V_ChannelConfig").WithSubIndex(10).WithStates<States>().WithTitle("Pin 2 (CH14)");
    }
}
