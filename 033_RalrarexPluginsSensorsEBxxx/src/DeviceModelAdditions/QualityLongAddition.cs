using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

/// <summary>
/// Adds the signal quality as a long value with its quality bit threshold, which the quality group
/// and the signal quality document show.
/// </summary>
public class QualityLongAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<QualityValueLongParameter>();
        AttachParameter<QualityBitThresholdLongParameter>();
    }
}
