/*
 * Wraps a long-valued device parameter and exposes a static factory whose builder places it at
 * sub-index 2 of variable "V_Reflector" with the title "Position".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc1
{
    public class Ssc1ReflectorPositionParameter : LongParameterDecoratorBase, ISsc1ReflectorPositionParameter
    {
        public Ssc1ReflectorPositionParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 1 of the same variable belongs to Ssc1ReflectorToleranceParameter, so the
            // sub-index is what tells the two apart. Each call returns a new builder.
            return new LongParameterBuilder<Ssc1ReflectorPositionParameter>()
                .WithVariableId("V_Reflector")
                .WithSubIndex(2)
                .WithTitle("Position");
        }
    }
}
