/*
 * Wraps a FloatParameter as the maximum output point of a two-point scaler, and provides a static
 * builder that maps it onto a device variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

public class MaxOutputPointParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IMaxOutputPointParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // It shares the id "V_PV_2PointScaler" with the minimum output point; sub-index 4 picks
        // this entry and keeps the two apart.
        return new FloatParameterBuilder<MaxOutputPointParameter>
        {
            Id = "V_PV_2PointScaler",
            SubIndex = 4,
            Title = "Max. output point"
        };
    }
}
