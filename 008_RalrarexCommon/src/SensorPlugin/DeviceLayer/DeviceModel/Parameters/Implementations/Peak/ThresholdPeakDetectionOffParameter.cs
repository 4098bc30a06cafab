using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;

/// <summary>
/// The amplitude below which a detected peak is dropped. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class ThresholdPeakDetectionOffParameter : LongParameterDecoratorBase, IThresholdPeakDetectionOffParameter
{
    public ThresholdPeakDetectionOffParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ThresholdPeakDetectionOffParameter>
        {
            Id = "V_PeakDetectionThreshold",
            SubIndex = 2,
            Title = "Threshold peak detection off"
        };
    }
}
