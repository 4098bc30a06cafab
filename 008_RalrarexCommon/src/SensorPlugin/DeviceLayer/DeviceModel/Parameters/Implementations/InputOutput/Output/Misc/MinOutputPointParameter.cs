/*
 * Wraps a FloatParameter as the minimum output point of a two-point scaler, and provides a static
 * builder that maps it onto a device variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;

public class MinOutputPointParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IMinOutputPointParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        // It shares the id "V_PV_2PointScaler" with the maximum output point; sub-index 2 picks
        // this entry and keeps the two apart.
        return new FloatParameterBuilder<MinOutputPointParameter>
        {
            Id = "V_PV_2PointScaler",
            SubIndex = 2,
            Title = "Min. output point"
        };
    }
}
