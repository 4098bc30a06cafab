/*
 * Wraps a device float parameter for the first concentration output range behind its own
 * interface. A static builder binds it to subindex 2 of V_Conc_Range1 and gives it a percentage
 * unit, a factor and a title.
 */
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
    using Ralrarex.Common.Utils;

    public class OutputConcentrationRange1UrvParameter : FloatParameterDecoratorBase, IOutputConcentrationRange1UrvParameter
    {
        public OutputConcentrationRange1UrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Pairs with the lower value at subindex 1 of V_Conc_Range1 and uses the same 1E-01
            // factor and percentage unit. The title ties this value to the 20 mA end of the
            // current output.
            return new FloatParameterBuilder<OutputConcentrationRange1UrvParameter>()
                .WithVariableId("V_Conc_Range1")
                .WithSubIndex(2)
                .WithUnit(Unit.Percentage)
                .WithFactor(1E-01)
                .WithTitle("Concentration @ 20 mA");
        }
    }
}
