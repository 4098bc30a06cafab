/*
 * Wraps a LongParameter as the sample-and-hold delta process value, read from sub-index 8 of
 * V_MeasurementValues. The builder returned by GetBuilder also carries an update interval and a
 * tooltip.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;

public class SampleAndHoldDeltaProcessValueParameter : LongParameterDecoratorBase, ISampleAndHoldDeltaProcessValueParameter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SampleAndHoldDeltaProcessValueParameter"/> class.
    /// </summary>
    public SampleAndHoldDeltaProcessValueParameter(LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SampleAndHoldDeltaProcessValueParameter>()
            .WithVariableId("V_MeasurementValues")
            .WithSubIndex(8)
            .WithUpdateIntervalMs(1000)
            .WithTitle("S&H delta process value")
            .WithToolTip("Sample & hold delta process value");
    }
}
