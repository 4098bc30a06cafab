/*
 * Exposes the Ssc1 switch counter as a long parameter that the builder marks with an update
 * interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc
{
    public class Ssc1SwitchCountParameter : LongParameterDecoratorBase, ISsc1SwitchCountParameter
    {
        public Ssc1SwitchCountParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 2 of V_SSCSwitchCounts. WithUpdateIntervalMs(2000) sets an interval of 2000
            // ms, or two seconds, and no unit or limits are given. No other parameter in these
            // files sets an interval.
            return new LongParameterBuilder<Ssc1SwitchCountParameter>().WithVariableId("V_SSCSwitchCounts")
                                                                        .WithSubIndex(2)
                                                                        .WithTitle("SSC 1 switch counter")
                                                                        .WithUpdateIntervalMs(2000);
        }
    }
}
