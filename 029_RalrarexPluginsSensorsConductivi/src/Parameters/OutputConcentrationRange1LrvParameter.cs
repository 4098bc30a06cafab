/*
 * Wraps a device float parameter for the first concentration output range behind its own
 * interface. A static builder binds it to subindex 1 of V_Conc_Range1 and gives it a percentage
 * unit, a factor and a title.
 */
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
    using Ralrarex.Common.Utils;

    public class OutputConcentrationRange1LrvParameter : FloatParameterDecoratorBase, IOutputConcentrationRange1LrvParameter
    {
        public OutputConcentrationRange1LrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The factor 1E-01 (0.1) and the percentage unit match the upper value at subindex 2
            // of the same variable. The title ties this lower value to the 4 mA end of the current
            // output.
            return new FloatParameterBuilder<OutputConcentrationRange1LrvParameter>()
                .WithVariableId("V_Conc_Range1")
                .WithSubIndex(1)
                .WithUnit(Unit.Percentage)
                .WithFactor(1E-01)
                .WithTitle("Concentration @ 4 mA");
        }
    }
}
