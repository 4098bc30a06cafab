/*
 * Wraps a FloatParameter as the velocity lifetime range end, bound to sub-index 4 of
 * "V_ProcessValue2ResetableHistogram". This variable id differs from the "V_PV2_Hist" used by the
 * speed classes, so the two families read separate variables.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

public class HistogramVelocityLifeTimeRangeEndParameter : FloatParameterDecoratorBase, IHistogramVelocityLifeTimeRangeEndParameter
{
    /// <summary>
    /// Only forwards the wrapped parameter to FloatParameterDecoratorBase.
    /// </summary>
    public HistogramVelocityLifeTimeRangeEndParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This uses the fluent WithVariableId and WithSubIndex extensions, while the matching
        // start class configures the same variable through an object initializer.
        return new FloatParameterBuilder<HistogramVelocityLifeTimeRangeEndParameter>()
                   .WithVariableId("V_ProcessValue2ResetableHistogram")
                   .WithSubIndex(4);
    }
}
