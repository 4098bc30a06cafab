/*
 * Describes the on/off flag for the Ssc2 release delay as a long device parameter, and supplies a
 * static factory that yields its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ReleaseDelay
{
    public class Ssc2ReleaseDelayEnabledParameter : SscReleaseDelayEnabledParameterBase, ISsc2ReleaseDelayEnabledParameter
    {
        /// <summary>
        /// Forwards the wrapped LongParameter to SscReleaseDelayEnabledParameterBase without adding
        /// any state.
        /// </summary>
        public Ssc2ReleaseDelayEnabledParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call creates a fresh builder keyed by V_SSC_ReleaseDelay at sub-index 11, next
            // to the delay value at 12; raw 1 is Enabled and 0 is Disabled.
            return new LongParameterBuilder<Ssc2ReleaseDelayEnabledParameter>()
                .WithTitle("Enabled")
                .WithVariableId("V_SSC_ReleaseDelay")
                .WithSubIndex(11)
                .WithState(new DeviceState(1, States.Enabled))
                .WithState(new DeviceState(0, States.Disabled));
        }
    }
}
