/*
 * Gives a float device parameter its own type, plus a builder that binds it to the
 * "SensorCorrectionPt2Uncorrected" variable, titled "High" and formatted to four decimals.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class RtdCorrectionPt2UncorrectedParameter : FloatParameterDecoratorBase, IRtdCorrectionPt2UncorrectedParameter
    {
        /// <summary>
        /// Adds nothing beyond handing the wrapped float parameter to the base.
        /// </summary>
        public RtdCorrectionPt2UncorrectedParameter(FloatParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder() 
        {
            // The builder's type argument ties the "SensorCorrectionPt2Uncorrected" ID to this
            // class. The title "High" is the same as the corrected Pt2 title.
            return new FloatParameterBuilder<RtdCorrectionPt2UncorrectedParameter>()
                .WithVariableId("SensorCorrectionPt2Uncorrected")
                .WithTitle("High")
                .WithNumberFormat(NumberFormat.FourDecimal);
        }
    }
}
