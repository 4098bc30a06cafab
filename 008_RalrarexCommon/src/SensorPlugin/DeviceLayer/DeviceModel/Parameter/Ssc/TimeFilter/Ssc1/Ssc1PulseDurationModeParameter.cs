/*
 * Describes the Ssc1 pulse duration mode as a long device parameter whose raw values select both,
 * positive or negative pulses, and supplies a static factory for its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration
{
    public class Ssc1PulseDurationModeParameter : SscPulseDurationModeParameterBase, ISsc1PulseDurationModeParameter
    {
        public Ssc1PulseDurationModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Set up through an object initializer rather than the fluent extensions; the address
            // is variable id V_SSC_MinPulseDuration at sub-index 3, the same variable the Ssc1
            // duration value uses at sub-index 2.
            var builder = new LongParameterBuilder<Ssc1PulseDurationModeParameter>()
            {
                Id = "V_SSC_MinPulseDuration",
                SubIndex = 3,
            };
            // Raw 1 maps to BothPulses, 2 to PositivePulse and 3 to NegativePulse; 0 has no named
            // state.
            builder.States.AddRange(
                new List<DeviceState>
                {
                    new DeviceState(1, States.BothPulses),
                    new DeviceState(2, States.PositivePulse),
                    new DeviceState(3, States.NegativePulse),
                });
            return builder;
        }
    }
}
