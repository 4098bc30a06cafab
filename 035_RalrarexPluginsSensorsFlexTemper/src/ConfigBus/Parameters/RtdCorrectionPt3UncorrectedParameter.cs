/*
 * Gives a float device parameter its own type, plus a builder that binds it to the
 * "SensorCorrectionPt3Uncorrected" variable, titled "3rd pt." and formatted to four decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class RtdCorrectionPt3UncorrectedParameter : FloatParameterDecoratorBase, IRtdCorrectionPt3UncorrectedParameter
    {
        /// <summary>
        /// Adds nothing beyond handing the wrapped float parameter to the base.
        /// </summary>
        public RtdCorrectionPt3UncorrectedParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() 
        {
            // The builder is typed by this class, which ties the "SensorCorrectionPt3Uncorrected"
            // ID to it. The title matches the corrected Pt3 parameter's title.
            return new FloatParameterBuilder<RtdCorrectionPt3UncorrectedParameter>()
                .WithVariableId("SensorCorrectionPt3Uncorrected")
                .WithTitle("3rd pt.")
                .WithNumberFormat(NumberFormat.FourDecimal);
        }
    }
}
