/*
 * Describes the SSC 3 switch counter as a long parameter at sub-index 22 of "V_SSCSwitchCounts",
 * with a 1000 ms update interval. The SSC 4 counter sits in the same variable at sub-index 32 with
 * a 2000 ms interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc
{
    public class Ssc3SwitchCountParameter : LongParameterDecoratorBase, ISsc3SwitchCountParameter
    {
        /// <summary>
        /// Only forwards the wrapped parameter to its base.
        /// </summary>
        public Ssc3SwitchCountParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc3SwitchCountParameter>()
                .WithVariableId("V_SSCSwitchCounts")
                .WithSubIndex(22)
                .WithTitle("SSC 3 switch counter")
                .WithUpdateIntervalMs(1000);
        }
    }
}
