/*
 * Exposes the sample-and-hold process value as a long device parameter by wrapping an existing
 * LongParameter and supplying a builder that fixes where and how the value is read.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;


public class SampleAndHoldProcessValueParameter(LongParameter parameter)
        : LongParameterDecoratorBase(parameter), ISampleAndHoldProcessValueParameter
{
    /// <summary>
    /// Each call returns a fresh builder bound to sub-index 7 of V_MeasurementValues with a 1000 ms
    /// update interval, so the value is re-read about once per second.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<SampleAndHoldProcessValueParameter>().WithVariableId("V_MeasurementValues")
                                                                      .WithSubIndex(7)
                                                                      .WithUpdateIntervalMs(1000)
                                                                      .WithTitle("S&H process value")
                                                                      .WithToolTip("Sample & hold process value");
}
