/*
 * Wraps a long-valued device parameter and provides a builder that places it at sub-index 1 of
 * variable "V_Reflector", in percent, with the title "Tolerance".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc1
{
    public class Ssc1ReflectorToleranceParameter : LongParameterDecoratorBase, ISsc1ReflectorToleranceParameter
    {
        public Ssc1ReflectorToleranceParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike the Position entry at sub-index 2 of the same variable, this builder sets a
            // unit, Percentage, so only the tolerance value carries one.
            return new LongParameterBuilder<Ssc1ReflectorToleranceParameter>()
                .WithVariableId("V_Reflector")
                .WithSubIndex(1)
                .WithUnit(Unit.Percentage)
                .WithTitle("Tolerance");
        }
    }
}
