using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Encoder;

/// <summary>
/// The total measuring range of a rotary encoder in measuring units (object 6002h of CiA 406).
/// </summary>
public class TotalMeasuringRangeParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter)
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<TotalMeasuringRangeParameter>
        {
            Id = "6002_Total measuring range in measuring units", Title = "Total measuring range"
        };
    }
}
