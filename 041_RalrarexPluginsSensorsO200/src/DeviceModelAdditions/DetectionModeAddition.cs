using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the detection mode (the long parameter the signal processing group shows as radio buttons).
/// </summary>
public class DetectionModeAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<DetectionModeParameter>();
    }
}
