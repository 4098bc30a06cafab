/*
 * Describes the Ssc3 minimum pulse duration value, a long parameter in milliseconds, and supplies
 * a static factory for its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.PulseDuration
{
    public class Ssc3PulseDurationParameter : SscPulseDurationParameterBase, ISsc3PulseDurationParameter
    {
        public Ssc3PulseDurationParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Addressed at sub-index 22 of V_SSC_MinPulseDuration. Each call builds a new builder,
            // so callers do not share one builder instance.
            return new LongParameterBuilder<Ssc3PulseDurationParameter>()
                .WithVariableId("V_SSC_MinPulseDuration")
                .WithSubIndex(22)
                .WithTitle("Min. pulse duration")
                .WithUnit(Unit.Millisecond);
        }
    }
}
