/*
 * Ssc2 counterpart of the Ssc1 minimum pulse duration switch, with the same variable id, title and
 * states, but placed at sub-index 11 instead of 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.PulseDuration
{
    /// <summary>
    /// On/off switch for the Ssc2 minimum pulse duration filter, a long parameter whose states name
    /// the raw values it knows.
    /// </summary>
    public class Ssc2MinPulseDurationEnabledParameter : SscMinPulseDurationEnabledParameterBase, ISsc2MinPulseDurationEnabledParameter
    {
        /// <summary>
        /// The wrapped LongParameter goes unchanged to SscMinPulseDurationEnabledParameterBase;
        /// nothing else is stored here.
        /// </summary>
        public Ssc2MinPulseDurationEnabledParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Variable id V_SSC_MinimalPulseDuration with sub-index 11 forms the address, and raw
            // 1 is Enabled while 0 is Disabled. In this group the Ssc2 pulse duration entries sit
            // at sub-indices 11 to 13, where the Ssc1 entries use 1 to 3.
            return new LongParameterBuilder<Ssc2MinPulseDurationEnabledParameter>()
                .WithTitle("Enabled")
                .WithVariableId("V_SSC_MinimalPulseDuration")
                .WithSubIndex(11)
                .WithState(new DeviceState(1, States.Enabled))
                .WithState(new DeviceState(0, States.Disabled));
        }
    }
}
