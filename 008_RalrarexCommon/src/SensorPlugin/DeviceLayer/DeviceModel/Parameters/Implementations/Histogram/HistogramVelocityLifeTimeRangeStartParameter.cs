/*
 * Wraps a FloatParameter as the velocity lifetime range start, bound to sub-index 3 of
 * "V_ProcessValue2ResetableHistogram". Its end counterpart uses sub-index 4 of the same variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

public class HistogramVelocityLifeTimeRangeStartParameter : FloatParameterDecoratorBase, IHistogramVelocityLifeTimeRangeStartParameter
{
    /// <summary>
    /// Only forwards the wrapped parameter to FloatParameterDecoratorBase.
    /// </summary>
    public HistogramVelocityLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // This sets Id and SubIndex in an object initializer, unlike the fluent calls in the end
        // class. The Id string must stay equal to the end class's variable id.
        return new FloatParameterBuilder<HistogramVelocityLifeTimeRangeStartParameter>
        {
            Id = "V_ProcessValue2ResetableHistogram",
            SubIndex = 3
        };
    }
}
