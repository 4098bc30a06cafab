/*
 * Describes the sub-index 2 entry of "V_Conc_Range3", titled for 20 mA, as a concentration
 * parameter in percent: a decorator over a FloatParameter plus a static factory that returns its
 * configured builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class OutputConcentrationRange3UrvParameter : FloatParameterDecoratorBase, IOutputConcentrationRange3UrvParameter
    {
        /// <summary>
        /// The wrapped parameter goes straight to the base decorator, and nothing else is stored
        /// here.
        /// </summary>
        public OutputConcentrationRange3UrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The 0.1 factor sets a tenfold scale between the device value and the shown value, as
            // the 0.001 factor on the current limit sets a thousandfold one.
            return new FloatParameterBuilder<OutputConcentrationRange3UrvParameter>().WithVariableId("V_Conc_Range3")
                                                                                     .WithSubIndex(2)
                                                                                     .WithUnit(Unit.Percentage)
                                                                                     .WithFactor(0.1)
                                                                                     .WithTitle("Concentration @ 20 mA");
        }
    }
}
