/*
 * Gives a float device parameter its own type, plus a builder that binds it to the
 * "SensorCorrectionPt1Corrected" variable, titled "Low" and formatted to four decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class RtdCorrectionPt1CorrectedParameter : FloatParameterDecoratorBase, IRtdCorrectionPt1CorrectedParameter
    {
        /// <summary>
        /// Passes the wrapped float parameter straight to the base, with no checks of its own.
        /// </summary>
        public RtdCorrectionPt1CorrectedParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() 
        {
            // The title "Low" is shared with the uncorrected Pt1 parameter, so in the builder only
            // the variable ID tells the two apart.
            return new FloatParameterBuilder<RtdCorrectionPt1CorrectedParameter>()
                .WithVariableId("SensorCorrectionPt1Corrected")
                .WithTitle("Low")
                .WithNumberFormat(NumberFormat.FourDecimal);
        }
    }
}
