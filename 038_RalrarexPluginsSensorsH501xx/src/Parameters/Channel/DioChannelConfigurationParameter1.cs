/*
 * Wraps one long-valued channel configuration parameter in its own type and supplies a static
 * builder that registers it with the device model. The constructor passes the LongParameter to the
 * base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.H501xx.Parameters.Channel
{
    public interface IDioChannelConfigurationParameter1 : ILongParameter
    {
    }

    /// <summary>
    /// S10.D1 = 'V_ChannelConfig' - Pin 4 (CH00).
    /// </summary>
    public class DioChannelConfigurationParameter1 : IDioChannelConfigurationParameterBase, IDioChannelConfigurationParameter1
    {
        public DioChannelConfigurationParameter1(LongParameter parameter) : base(parameter) { }

        /// <summary>
        /// Several classes share 'V_ChannelConfig', so sub-index 1 alone tells this entry apart and
        /// must stay unique among them.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<DioChannelConfigurationParameter1>().WithVariableId("V_ChannelConfig").WithSubIndex(1).WithStates<States>().WithTitle("Pin 4 (CH00)");
    }
}
