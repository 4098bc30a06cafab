/*
 * Describes one floating-point device parameter, a concentration in percent, by wrapping a
 * FloatParameter in a decorator and exposing a static builder that sets its variable identifier,
 * sub-index 2, unit, a 0.1 scaling factor and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    /// <summary>
    /// Adds no members of its own; reading and writing go through the wrapped FloatParameter held
    /// by the base class.
    /// </summary>
    public class OutputConcentrationRange2UrvParameter : FloatParameterDecoratorBase, IOutputConcentrationRange2UrvParameter
    {
        public OutputConcentrationRange2UrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<OutputConcentrationRange2UrvParameter>().WithVariableId("V_Conc_Range2")
                                                                                     .WithSubIndex(2)
                                                                                     .WithUnit(Unit.Percentage)
                                                                                     .WithFactor(0.1)
                                                                                     .WithTitle("Concentration @ 20 mA");
        }
    }
}
