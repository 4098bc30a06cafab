using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;

/// <summary>
/// The threshold of the detection mode. Its variable id is named in no part; it follows the naming
/// of the other V_ variables.
/// </summary>
public class DetectionThresholdParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), IDetectionThresholdParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DetectionThresholdParameter>
        {
            Id = "V_DetectionThreshold", Title = "Threshold"
        };
    }
}
