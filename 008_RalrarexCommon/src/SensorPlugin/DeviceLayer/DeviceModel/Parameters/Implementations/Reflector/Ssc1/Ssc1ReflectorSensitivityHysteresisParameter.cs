/*
 * Wraps a float-valued device parameter and provides a builder that places it at sub-index 2 of
 * variable "V_SwitchingSensitivity", in decibels, with the title "Hysteresis".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc1
{
    public class Ssc1ReflectorSensitivityHysteresisParameter : FloatParameterDecoratorBase, ISsc1ReflectorSensitivityHysteresisParameter
    {
        public Ssc1ReflectorSensitivityHysteresisParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This entry shares its variable id and unit with Ssc1ReflectorSensitivityParameter,
            // which sits at sub-index 1. Changing either sub-index could make the two entries
            // collide.
            return new FloatParameterBuilder<Ssc1ReflectorSensitivityHysteresisParameter>()
                .WithVariableId("V_SwitchingSensitivity")
                .WithSubIndex(2)
                .WithUnit(Unit.Decibel)
                .WithTitle("Hysteresis");
        }
    }
}
