/*
 * Describes sub-index 2 of V_MeasurementValues as a float rate in hertz, shown with one decimal
 * and given a 1000 ms update interval.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc
{
    public class MeasurementRateParameter : FloatParameterDecoratorBase, IMeasurementRateParameter
    {
        public MeasurementRateParameter(FloatParameter parameter) : base(parameter) {}
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Response delay shares V_MeasurementValues at sub-index 9, so each field of that
            // variable needs its own sub-index.
            return new FloatParameterBuilder<MeasurementRateParameter>
            {
                Id = "V_MeasurementValues",
                SubIndex = 2,
                Title = "Measurement rate",
                Unit = Unit.Hertz,
                NumberFormat = NumberFormat.OneDecimal,
                UpdateIntervalMs = 1000
            };
        }
    }
}
