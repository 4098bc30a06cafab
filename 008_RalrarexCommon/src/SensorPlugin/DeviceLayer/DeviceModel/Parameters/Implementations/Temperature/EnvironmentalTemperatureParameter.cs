/*
 * Wraps a FloatParameter as the environmental temperature and supplies the builder that describes
 * it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

public class EnvironmentalTemperatureParameter : FloatParameterDecoratorBase, IEnvironmentalTemperatureParameter
{
    public EnvironmentalTemperatureParameter(FloatParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sets only the id, sub-index and title, through the builder's properties rather than the
        // extension methods, so unit, format and update interval keep the builder's own values.
        return new FloatParameterBuilder<EnvironmentalTemperatureParameter>
        {
            Id = "V_TemperatureSettings",
            SubIndex = 2,
            Title = "Temperature",
        };
    }
}
