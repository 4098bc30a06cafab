/*
 * Gives the Ssc3 variant its pulse duration mode, read from sub-index 23 of
 * V_SSC_MinPulseDuration, using the three modes declared in SscPulseDurationModeParameterBase.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.PulseDuration
{
    public class Ssc3PulseDurationModeParameter : SscPulseDurationModeParameterBase, ISsc3PulseDurationModeParameter
    {
        public Ssc3PulseDurationModeParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Raw device values run one above the enum numbers: raw 1 maps to BothPulses (0), 2 to
        /// PositivePulse (1) and 3 to NegativePulse (2). Raw 0 maps to no state at all.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc3PulseDurationModeParameter>()
                .WithVariableId("V_SSC_MinPulseDuration")
                .WithSubIndex(23)
                .WithState(new DeviceState(1L, States.BothPulses))
                .WithState(new DeviceState(2L, States.PositivePulse))
                .WithState(new DeviceState(3L, States.NegativePulse));
        }
    }
}
