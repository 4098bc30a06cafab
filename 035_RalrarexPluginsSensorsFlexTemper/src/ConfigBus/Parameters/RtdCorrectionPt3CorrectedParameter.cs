/*
 * Gives a float device parameter its own type, plus a builder that binds it to the
 * "SensorCorrectionPt3Corrected" variable, titled "3rd pt." and formatted to four decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class RtdCorrectionPt3CorrectedParameter : FloatParameterDecoratorBase, IRtdCorrectionPt3CorrectedParameter
    {
        /// <summary>
        /// Passes the wrapped float parameter straight to the base, with no checks of its own.
        /// </summary>
        public RtdCorrectionPt3CorrectedParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() 
        {
            // The title "3rd pt." is shared with the uncorrected Pt3 parameter, so only the
            // variable ID separates them.
            return new FloatParameterBuilder<RtdCorrectionPt3CorrectedParameter>()
                .WithVariableId("SensorCorrectionPt3Corrected")
                .WithTitle("3rd pt.")
                .WithNumberFormat(NumberFormat.FourDecimal);
        }
    }
}
