using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;

/// <summary>
/// The quality value as a long, on the variable of the older Parameter.QualityValue.QualityValueParameter.
/// </summary>
public class QualityValueLongParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IQualityValueLongParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<QualityValueLongParameter>
        {
            Id = "V_QualityValue", SubIndex = 1, Title = "Quality value"
        };
    }
}
