/*
 * Exposes the sample and hold process value, sub-index 7 of V_MeasurementValues, as a long
 * parameter. Apart from the builder, the class only hands the wrapped parameter to its decorator
 * base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class SampleAndHoldProcessValueParameter : LongParameterDecoratorBase,
        ISampleAndHoldProcessValueParameter
    {
        public SampleAndHoldProcessValueParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The delta value uses sub-index 8 of the same variable with the same 1000 ms refresh,
            // so the two must keep distinct sub-indices.
            return new LongParameterBuilder<SampleAndHoldProcessValueParameter>()
                .WithVariableId("V_MeasurementValues")
                .WithSubIndex(7)
                .WithUpdateIntervalMs(1000)
                .WithTitle("S&H process value")
                .WithToolTip("Sample & hold process value");
        }
    }
}
