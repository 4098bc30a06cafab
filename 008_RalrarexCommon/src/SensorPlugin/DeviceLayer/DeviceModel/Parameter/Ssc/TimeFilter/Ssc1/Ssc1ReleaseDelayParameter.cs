/*
 * Wraps a long device parameter holding the release delay length, read from sub-index 2 of
 * "V_SSC_ReleaseDelay". The matching on/off flag is at sub-index 1, in
 * Ssc1ReleaseDelayEnabledParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay
{
    public class Ssc1ReleaseDelayParameter : SscReleaseDelayParameterBase, ISsc1ReleaseDelayParameter
    {
        public Ssc1ReleaseDelayParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc1ReleaseDelayParameter>()
                .WithVariableId("V_SSC_ReleaseDelay")
                .WithSubIndex(2)
                .WithTitle("Release delay")
                .WithUnit(Unit.Millisecond);
        }
    }
}
