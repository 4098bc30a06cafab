/*
 * Reads the SSC2 switch counter, a long value at sub-index 12 of V_SSCSwitchCounts.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc
{
    public class Ssc2SwitchCountParameter : LongParameterDecoratorBase, ISsc2SwitchCountParameter
    {
        public Ssc2SwitchCountParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// This is the only builder in these files given an update interval, set here to 2000 ms,
        /// that is, two seconds.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<Ssc2SwitchCountParameter>()
                .WithVariableId("V_SSCSwitchCounts")
                .WithSubIndex(12)
                .WithTitle("SSC 2 switch counter")
                .WithUpdateIntervalMs(2000);
    }
}
