/*
 * Describes the 20 mA concentration entry, sub-index 2 of "V_Conc_Range4", in percent: the class
 * decorates a FloatParameter, and its static GetBuilder returns a new builder preset with that
 * identifier, sub-index, unit, 0.1 factor and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <summary>
    /// Its behaviour comes wholly from FloatParameterDecoratorBase and the FloatParameter passed
    /// in; the class only gives the parameter its own type and interface.
    /// </summary>
    public class OutputConcentrationRange4UrvParameter : FloatParameterDecoratorBase, IOutputConcentrationRange4UrvParameter
    {
        public OutputConcentrationRange4UrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<OutputConcentrationRange4UrvParameter>().WithVariableId("V_Conc_Range4")
                                                                                     .WithSubIndex(2)
                                                                                     .WithUnit(Unit.Percentage)
                                                                                     .WithFactor(0.1)
                                                                                     .WithTitle("Concentration @ 20 mA");
        }
    }
}
