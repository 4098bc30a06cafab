/*
 * Exposes the sample and hold delta of the process value, sub-index 8 of V_MeasurementValues, as a
 * long parameter. Apart from the builder, the class only hands the wrapped parameter to its
 * decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public class SampleAndHoldDeltaProcessValueParameter : LongParameterDecoratorBase,
        ISampleAndHoldDeltaProcessValueParameter
    {
        public SampleAndHoldDeltaProcessValueParameter(LongParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This sits next to the sample and hold process value at sub-index 7 of the same
            // variable. Both refresh every 1000 ms, and the tooltip spells out the S&H from the
            // title.
            return new LongParameterBuilder<SampleAndHoldDeltaProcessValueParameter>()
                .WithVariableId("V_MeasurementValues")
                .WithSubIndex(8)
                .WithUpdateIntervalMs(1000)
                .WithTitle("S&H delta process value")
                .WithToolTip("Sample & hold delta process value");
        }
    }
}
