/*
 * Describes the Ssc2 pulse duration mode as a long device parameter that picks between both,
 * positive or negative pulses; it is built like the Ssc1 mode, but at sub-index 13.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.PulseDuration
{
    public class Ssc2PulseDurationModeParameter : SscPulseDurationModeParameterBase, ISsc2PulseDurationModeParameter
    {
        public Ssc2PulseDurationModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Object-initializer setup that places the mode on V_SSC_MinPulseDuration at sub-index
            // 13, beside the Ssc2 duration value at sub-index 12.
            var builder = new LongParameterBuilder<Ssc2PulseDurationModeParameter>()
            {
                Id = "V_SSC_MinPulseDuration",
                SubIndex = 13,
            };
            // States are appended as one batch: 1 is BothPulses, 2 is PositivePulse and 3 is
            // NegativePulse; raw 0 is not listed.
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
