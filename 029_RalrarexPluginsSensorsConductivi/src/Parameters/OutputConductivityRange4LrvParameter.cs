/*
 * Holds the conductivity value assigned to the 4 mA end of the analog output as a float decorator
 * with a static builder. It shares variable V_Cond_Range4 with the 20 mA parameter and differs
 * from it only by sub-index and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters
{
    public class OutputConductivityRange4LrvParameter : FloatParameterDecoratorBase, IOutputConductivityRange4LrvParameter
    {
        public OutputConductivityRange4LrvParameter(FloatParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 1 is the only thing that separates this parameter from the 20 mA one on the
        /// same variable, which uses 2.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<OutputConductivityRange4LrvParameter>()
                .WithVariableId("V_Cond_Range4")
                .WithSubIndex(1)
                .WithUnit(Unit.MicroSiemensPerCentimeter)
                .WithFactor(1000d)
                .WithNumberFormat(NumberFormat.General)
                .WithTitle("Conductivity @ 4 mA");
        }
    }
}
