/*
 * Declares the quality-bit threshold as a long-valued device parameter. The class wraps a
 * LongParameter through its decorator base. The static GetBuilder supplies the builder that says
 * where the value sits on the device and how it is shown.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue
{
    public class QualityBitThresholdParameter : LongParameterDecoratorBase, IQualityBitThresholdParameter
    {
        /// <summary>
        /// Adds no behaviour of its own; the wrapped LongParameter goes straight to
        /// LongParameterDecoratorBase.
        /// </summary>
        public QualityBitThresholdParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Subindex 1 of V_QualityBitThreshold, shown as an integer with no unit; unlike the
            // auto-teach and tracking time parameters, no min or max limit is set.
            return new LongParameterBuilder<QualityBitThresholdParameter>().WithVariableId("V_QualityBitThreshold")
                                                                           .WithSubIndex(1)
                                                                           .WithTitle("Threshold")
                                                                           .WithUnit(Unit.None)
                                                                           .WithNumberFormat(NumberFormat.Integer);
        }
    }
}
