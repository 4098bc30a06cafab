/*
 * Gives a float device parameter its own type, plus a builder that binds it to the
 * "SensorCorrectionPt2Corrected" variable, titled "High" and formatted to four decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class RtdCorrectionPt2CorrectedParameter : FloatParameterDecoratorBase, IRtdCorrectionPt2CorrectedParameter
    {
        /// <summary>
        /// Passes the wrapped float parameter straight to the base, with no checks of its own.
        /// </summary>
        public RtdCorrectionPt2CorrectedParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() 
        {
            // The title "High" is also used by the uncorrected Pt2 parameter, so only the variable
            // ID keeps the two distinct.
            return new FloatParameterBuilder<RtdCorrectionPt2CorrectedParameter>()
                .WithVariableId("SensorCorrectionPt2Corrected")
                .WithTitle("High")
                .WithNumberFormat(NumberFormat.FourDecimal);
        }
    }
}
