using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;

/// <summary>
/// The quality bit threshold as a long, on the variable of the older
/// Parameter.QualityValue.QualityBitThresholdParameter.
/// </summary>
public class QualityBitThresholdLongParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IQualityBitThresholdLongParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<QualityBitThresholdLongParameter>
        {
            Id = "V_QualityBitThreshold", SubIndex = 1, Title = "Threshold", NumberFormat = NumberFormat.Integer
        };
    }
}
