/*
 * Describes the Ssc2 release delay value, a long parameter in milliseconds, and supplies a static
 * factory that creates its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ReleaseDelay
{
    public class Ssc2ReleaseDelayParameter : SscReleaseDelayParameterBase, ISsc2ReleaseDelayParameter
    {
        public Ssc2ReleaseDelayParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sits on V_SSC_ReleaseDelay at sub-index 12, one after the Ssc2 enable flag at 11;
            // the Ssc3 release delay uses the same variable at sub-index 22.
            return new LongParameterBuilder<Ssc2ReleaseDelayParameter>()
                .WithVariableId("V_SSC_ReleaseDelay")
                .WithSubIndex(12)
                .WithTitle("Release delay")
                .WithUnit(Unit.Millisecond);
        }
    }
}
