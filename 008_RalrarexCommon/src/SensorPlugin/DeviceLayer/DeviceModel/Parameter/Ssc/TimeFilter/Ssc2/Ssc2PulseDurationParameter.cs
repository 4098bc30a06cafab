/*
 * Describes the Ssc2 minimum pulse duration value, a long parameter in milliseconds, and supplies
 * a static factory for its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.PulseDuration
{
    public class Ssc2PulseDurationParameter : SscPulseDurationParameterBase, ISsc2PulseDurationParameter
    {
        public Ssc2PulseDurationParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Addressed by V_SSC_MinPulseDuration and sub-index 12. The Ssc1 value uses the same
            // variable at sub-index 2 and Ssc3 uses it at 22, so only the sub-index tells them
            // apart.
            return new LongParameterBuilder<Ssc2PulseDurationParameter>()
                .WithVariableId("V_SSC_MinPulseDuration")
                .WithSubIndex(12)
                .WithTitle("Min. pulse duration")
                .WithUnit(Unit.Millisecond);
        }
    }
}
