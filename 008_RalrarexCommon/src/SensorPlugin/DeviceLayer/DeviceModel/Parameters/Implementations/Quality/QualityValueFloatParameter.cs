using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;

/// <summary>
/// The quality value as a float (plugin 033's model 40010), on the variable of
/// <see cref="QualityValueLongParameter"/>.
/// </summary>
public class QualityValueFloatParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IQualityValueFloatParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<QualityValueFloatParameter>
        {
            Id = "V_QualityValue", SubIndex = 1, Title = "Quality value"
        };
    }
}
