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
    public interface IDioChannelConfigurationParameter12 : ILongParameter
    {
    }

    /// <summary>
    /// S21.D1 = 'V_ChannelConfig' - Pin 2 (CH15).
    /// </summary>
    public class DioChannelConfigurationParameter12 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter12
    {
        public DioChannelConfigurationParameter12(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Every channel class uses 'V_ChannelConfig', so sub-index 12 alone tells this entry apart
        /// and must stay unique among them.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DioChannelConfigurationParameter12>().WithVariableId("V_ChannelConfig").WithSubIndex(12).WithStates<States>().WithTitle("Pin 2 (CH15)");
    }
}
