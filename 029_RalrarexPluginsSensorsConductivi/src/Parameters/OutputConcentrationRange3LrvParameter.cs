/*
 * Describes the sub-index 1 entry of the "V_Conc_Range3" device variable as a concentration
 * parameter in percent, pairing a decorator around a FloatParameter with a static factory for its
 * builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class OutputConcentrationRange3LrvParameter : FloatParameterDecoratorBase, IOutputConcentrationRange3LrvParameter
    {
        public OutputConcentrationRange3LrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        /// Each call returns a new builder; sub-index 1 here and sub-index 2 in
        /// OutputConcentrationRange3UrvParameter split one variable into its 4 mA and 20 mA
        /// entries.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<OutputConcentrationRange3LrvParameter>().WithVariableId("V_Conc_Range3")
                                                                                     .WithSubIndex(1)
                                                                                     .WithUnit(Unit.Percentage)
                                                                                     .WithFactor(0.1)
                                                                                     .WithTitle("Concentration @ 4 mA");
        }
    }
}
