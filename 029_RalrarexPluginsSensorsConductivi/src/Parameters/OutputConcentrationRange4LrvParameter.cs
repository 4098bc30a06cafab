/*
 * Describes the 4 mA concentration entry, sub-index 1 of "V_Conc_Range4", in percent, by
 * decorating a FloatParameter and offering a static method that returns a builder preset with
 * identifier, sub-index, unit, factor and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class OutputConcentrationRange4LrvParameter : FloatParameterDecoratorBase, IOutputConcentrationRange4LrvParameter
    {
        public OutputConcentrationRange4LrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The variable identifier and sub-index together pick the entry, so changing either
            // points this parameter at a different value, such as the 20 mA one at sub-index 2.
            return new FloatParameterBuilder<OutputConcentrationRange4LrvParameter>().WithVariableId("V_Conc_Range4")
                                                                                     .WithSubIndex(1)
                                                                                     .WithUnit(Unit.Percentage)
                                                                                     .WithFactor(0.1)
                                                                                     .WithTitle("Concentration @ 4 mA");
        }
    }
}
