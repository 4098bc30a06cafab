using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

/// <summary>
/// Adds the signal quality as a float value (model 40010), which the quality group and the signal
/// quality document show.
/// </summary>
public class QualityFloatAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<QualityValueFloatParameter>();
    }
}
