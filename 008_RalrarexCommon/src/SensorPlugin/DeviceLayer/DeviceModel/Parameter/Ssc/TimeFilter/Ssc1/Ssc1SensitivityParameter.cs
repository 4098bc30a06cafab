/*
 * Wraps a long device parameter for SSC1's sensitivity. It derives straight from
 * LongParameterDecoratorBase rather than from an SSC base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc
{
    public class Ssc1SensitivityParameter : LongParameterDecoratorBase, ISsc1SensitivityParameter
    {
        public Ssc1SensitivityParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc1SensitivityParameter>()
                .WithVariableId("V_AirTrigger")
                .WithSubIndex(3)
                .WithTitle("Sensitivity");
        }
    }
}
