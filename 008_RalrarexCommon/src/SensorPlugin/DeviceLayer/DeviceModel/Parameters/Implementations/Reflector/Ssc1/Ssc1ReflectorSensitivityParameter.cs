/*
 * Wraps a float-valued device parameter and provides a builder that places it at sub-index 1 of
 * variable "V_SwitchingSensitivity", in decibels, with the title "Sensitivity".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc1
{
    public class Ssc1ReflectorSensitivityParameter : FloatParameterDecoratorBase, ISsc1ReflectorSensitivityParameter
    {
        public Ssc1ReflectorSensitivityParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sub-index 2 of this variable belongs to the hysteresis parameter. Both use
            // Unit.Decibel, so the sub-index and title are what set them apart.
            return new FloatParameterBuilder<Ssc1ReflectorSensitivityParameter>()
                .WithVariableId("V_SwitchingSensitivity")
                .WithSubIndex(1)
                .WithUnit(Unit.Decibel)
                .WithTitle("Sensitivity");
        }
    }
}
