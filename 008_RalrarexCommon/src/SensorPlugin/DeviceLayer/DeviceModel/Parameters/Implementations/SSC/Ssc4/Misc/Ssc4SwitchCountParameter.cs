/*
 * Exposes the SSC4 switch counter as a plain long. It comes from sub-index 32 of
 * "V_SSCSwitchCounts" and has no states or unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc
{
    public class Ssc4SwitchCountParameter : LongParameterDecoratorBase, ISsc4SwitchCountParameter
    {
        public Ssc4SwitchCountParameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// WithUpdateIntervalMs(2000) sets a 2000 ms update interval. None of the other builders
        /// here set one.
        /// </summary>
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
