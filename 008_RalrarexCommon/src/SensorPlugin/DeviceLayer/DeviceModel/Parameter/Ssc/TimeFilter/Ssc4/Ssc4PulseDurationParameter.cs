/*
 * Ssc4 minimum pulse duration in milliseconds, read from sub-index 32 of V_SSC_MinPulseDuration
 * and titled "Min. pulse duration".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter.Ssc4
{
    public class Ssc4PulseDurationParameter : SscPulseDurationParameterBase, ISsc4PulseDurationParameter
    {
        public Ssc4PulseDurationParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Shares its variable with Ssc4PulseDurationModeParameter, which uses sub-index 33, so the
        /// index alone tells the two apart.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4PulseDurationParameter>()
                .WithVariableId("V_SSC_MinPulseDuration")
                .WithSubIndex(32)
                .WithTitle("Min. pulse duration")
                .WithUnit(Unit.Millisecond);
        }
    }
}
