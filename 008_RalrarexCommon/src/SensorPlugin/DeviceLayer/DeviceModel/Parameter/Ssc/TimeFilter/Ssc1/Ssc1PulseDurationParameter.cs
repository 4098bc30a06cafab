/*
 * Describes the Ssc1 minimum pulse duration value as a long device parameter measured in
 * milliseconds, and supplies a static factory for its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.PulseDuration
{
    public class Ssc1PulseDurationParameter : SscPulseDurationParameterBase, ISsc1PulseDurationParameter
    {
        public Ssc1PulseDurationParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call returns a new builder addressed by V_SSC_MinPulseDuration at sub-index 2,
            // titled for display and tagged with the millisecond unit; the Ssc1 mode parameter
            // sits on the same variable at sub-index 3.
            return new LongParameterBuilder<Ssc1PulseDurationParameter>()
                .WithVariableId("V_SSC_MinPulseDuration")
                .WithSubIndex(2)
                .WithTitle("Min. pulse duration")
                .WithUnit(Unit.Millisecond);
        }
    }
}
