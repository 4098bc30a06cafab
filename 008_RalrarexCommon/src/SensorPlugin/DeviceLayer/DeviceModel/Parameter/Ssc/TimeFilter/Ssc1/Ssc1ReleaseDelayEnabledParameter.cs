/*
 * Wraps a long device parameter as an on/off flag at sub-index 1 of "V_SSC_ReleaseDelay". The
 * delay length is stored at sub-index 2 and handled by Ssc1ReleaseDelayParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay
{
    public class Ssc1ReleaseDelayEnabledParameter : SscReleaseDelayEnabledParameterBase, ISsc1ReleaseDelayEnabledParameter
    {
        public Ssc1ReleaseDelayEnabledParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc1ReleaseDelayEnabledParameter>()
                .WithVariableId("V_SSC_ReleaseDelay")
                .WithSubIndex(1)
                .WithTitle("Enabled")
                .WithState(new DeviceState(1L, States.Enabled, null))
                .WithState(new DeviceState(0L, States.Disabled, null));
        }
    }
}
