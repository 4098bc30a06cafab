/*
 * Ssc4 response delay in milliseconds, built as a LongParameter on sub-index 32 of
 * V_SSC_ResponseDelay and titled "Response delay".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ResponseDelay
{
    public class Ssc4ResponseDelayParameter : SscResponseDelayParameterBase, ISsc4ResponseDelayParameter
    {
        public Ssc4ResponseDelayParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Uses the same sub-index, 32, as the Ssc4 release delay and pulse duration, each on its
        /// own variable. The builder adds no states, so the value stays a plain number.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4ResponseDelayParameter>()
                .WithVariableId("V_SSC_ResponseDelay")
                .WithSubIndex(32)
                .WithTitle("Response delay")
                .WithUnit(Unit.Millisecond);
        }
    }
}
