/*
 * Wraps a device float parameter for the second concentration output range behind its own
 * interface. A static builder binds it to subindex 1 of V_Conc_Range2 and gives it a percentage
 * unit, a factor and a title.
 */
namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
    using Ralrarex.Common.Utils;

    public class OutputConcentrationRange2LrvParameter : FloatParameterDecoratorBase, IOutputConcentrationRange2LrvParameter
    {
        public OutputConcentrationRange2LrvParameter(FloatParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Mirrors the range 1 lower value, using subindex 1, the 1E-01 factor and the
            // percentage unit, but reads from V_Conc_Range2. The title again marks this as the 4
            // mA end of the output.
            return new FloatParameterBuilder<OutputConcentrationRange2LrvParameter>()
                .WithVariableId("V_Conc_Range2")
                .WithSubIndex(1)
                .WithUnit(Unit.Percentage)
                .WithFactor(1E-01)
                .WithTitle("Concentration @ 4 mA");
        }
    }
}
