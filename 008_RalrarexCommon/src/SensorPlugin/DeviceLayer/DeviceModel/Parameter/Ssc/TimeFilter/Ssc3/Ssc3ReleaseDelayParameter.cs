/*
 * Describes the Ssc3 release delay value in milliseconds as a long device parameter, and supplies
 * a static builder factory.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.ReleaseDelay
{
    public class Ssc3ReleaseDelayParameter : SscReleaseDelayParameterBase, ISsc3ReleaseDelayParameter
    {
        public Ssc3ReleaseDelayParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses V_SSC_ReleaseDelay at sub-index 22, where Ssc2 uses 12. The title and
            // millisecond unit match the Ssc2 release delay, so the two differ only in that
            // sub-index.
            return new LongParameterBuilder<Ssc3ReleaseDelayParameter>()
                .WithVariableId("V_SSC_ReleaseDelay")
                .WithSubIndex(22)
                .WithTitle("Release delay")
                .WithUnit(Unit.Millisecond);
        }
    }
}
