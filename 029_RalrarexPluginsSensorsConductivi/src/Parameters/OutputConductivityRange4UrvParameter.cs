/*
 * Holds the conductivity value assigned to the 20 mA end of the analog output as a float decorator
 * over FloatParameter, created through a static builder. Ralrarex.Common.Utils is not imported
 * here, so Unit and NumberFormat are written with their full namespace.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class OutputConductivityRange4UrvParameter : FloatParameterDecoratorBase, IOutputConductivityRange4UrvParameter
    {
        public OutputConductivityRange4UrvParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Reads sub-index 2 of V_Cond_Range4. Factor, unit and number format match the 4 mA
        /// parameter, so both ends of the range are scaled and formatted alike.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<OutputConductivityRange4UrvParameter>()
                .WithVariableId("V_Cond_Range4")
                .WithSubIndex(2)
                .WithUnit(Ralrarex.Common.Utils.Unit.MicroSiemensPerCentimeter)
                .WithFactor(1000d)
                .WithNumberFormat(Ralrarex.Common.Utils.NumberFormat.General)
                .WithTitle("Conductivity @ 20 mA");
        }
    }
}
