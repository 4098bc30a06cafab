/*
 * Gives a float device parameter its own type, plus a builder that binds it to the
 * "SensorCorrectionPt1Uncorrected" variable, titled "Low" and formatted to four decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class RtdCorrectionPt1UncorrectedParameter : FloatParameterDecoratorBase, IRtdCorrectionPt1UncorrectedParameter
    {
        /// <summary>
        /// Adds nothing beyond handing the wrapped float parameter to the base.
        /// </summary>
        public RtdCorrectionPt1UncorrectedParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() 
        {
            // The builder is typed by this class, so the "SensorCorrectionPt1Uncorrected" ID is
            // tied to this decorator. Its title "Low" matches the corrected Pt1 parameter's title.
            return new FloatParameterBuilder<RtdCorrectionPt1UncorrectedParameter>()
                .WithVariableId("SensorCorrectionPt1Uncorrected")
                .WithTitle("Low")
                .WithNumberFormat(NumberFormat.FourDecimal);
        }
    }
}
