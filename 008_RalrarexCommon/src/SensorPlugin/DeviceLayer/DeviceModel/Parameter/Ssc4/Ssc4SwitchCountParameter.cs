/*
 * Describes the SSC 4 switch counter as a long parameter at sub-index 32 of "V_SSCSwitchCounts",
 * the same variable that holds the SSC 3 counter at sub-index 22.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc4
{
    public class Ssc4SwitchCountParameter : LongParameterDecoratorBase, ISsc4SwitchCountParameter
    {
        public Ssc4SwitchCountParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc4SwitchCountParameter>()
                .WithVariableId("V_SSCSwitchCounts")
                .WithSubIndex(32)
                .WithTitle("SSC 4 switch counter")
                .WithUpdateIntervalMs(2000);
        }
    }
}
