/*
 * Ssc4 release delay in milliseconds, built as a LongParameter on sub-index 32 of
 * V_SSC_ReleaseDelay and titled "Release delay".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.ReleaseDelay
{
    public class Ssc4ReleaseDelayParameter : SscReleaseDelayParameterBase, ISsc4ReleaseDelayParameter
    {
        public Ssc4ReleaseDelayParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Uses the same sub-index, 32, as the Ssc4 response delay and pulse duration, each on its
        /// own variable. The builder adds no states, so the value stays a plain number.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4ReleaseDelayParameter>()
                .WithVariableId("V_SSC_ReleaseDelay")
                .WithSubIndex(32)
                .WithTitle("Release delay")
                .WithUnit(Unit.Millisecond);
        }
    }
}
