/*
 * Wraps a FloatParameter as the speed lifetime range start, using sub-index 3 of "V_PV2_Hist". It
 * pairs with the end class, which reads sub-index 4 of the same variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Histogram;

public class HistogramSpeedLifeTimeRangeStartParameter : FloatParameterDecoratorBase, IHistogramSpeedLifeTimeRangeStartParameter
{
    /// <summary>
    /// Only passes the wrapped parameter on to FloatParameterDecoratorBase.
    /// </summary>
    public HistogramSpeedLifeTimeRangeStartParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The variable id must match the one in HistogramSpeedLifeTimeRangeEndParameter exactly,
        // because only the sub-index tells the two apart.
        return new FloatParameterBuilder<HistogramSpeedLifeTimeRangeStartParameter>()
                   .WithVariableId("V_PV2_Hist")
                   .WithSubIndex(3);
    }
}
