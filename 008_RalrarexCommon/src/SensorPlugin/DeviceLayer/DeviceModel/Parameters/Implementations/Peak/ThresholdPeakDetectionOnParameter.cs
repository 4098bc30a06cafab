using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;

/// <summary>
/// The amplitude above which a peak is detected. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class ThresholdPeakDetectionOnParameter : LongParameterDecoratorBase, IThresholdPeakDetectionOnParameter
{
    public ThresholdPeakDetectionOnParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ThresholdPeakDetectionOnParameter>
        {
            Id = "V_PeakDetectionThreshold",
            SubIndex = 1,
            Title = "Threshold peak detection on"
        };
    }
}
