/*
 * Describes the on/off flag of the Ssc1 minimum pulse duration filter as a long device parameter,
 * and supplies a static factory for the builder that registers it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration
{
    public class Ssc1MinPulseDurationEnabledParameter : SscMinPulseDurationEnabledParameterBase, ISsc1MinPulseDurationEnabledParameter
    {
        /// <summary>
        /// Passes the given LongParameter straight to the base constructor; this class keeps no
        /// state of its own.
        /// </summary>
        public Ssc1MinPulseDurationEnabledParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call returns a fresh builder addressed by variable id
            // V_SSC_MinimalPulseDuration and sub-index 1; raw value 1 is named Enabled and 0
            // Disabled, and any other raw value gets no named state here.
            return new LongParameterBuilder<Ssc1MinPulseDurationEnabledParameter>()
                .WithTitle("Enabled")
                .WithVariableId("V_SSC_MinimalPulseDuration")
                .WithSubIndex(1)
                .WithState(new DeviceState(1, States.Enabled))
                .WithState(new DeviceState(0, States.Disabled));
        }
    }
}
