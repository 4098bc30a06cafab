using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

/// <summary>
/// The zero position of a sensor that holds it as a float ("V_SSP_ZeroPosition", as the plugins
/// attach it); the long-valued one is <see cref="ZeroPositionParameter"/>.
/// </summary>
public class ZeroPositionFloatParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IZeroPositionFloatParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<ZeroPositionFloatParameter>
        {
            Id = "V_SSP_ZeroPosition", Title = "Zero position"
        };
    }
}
