using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the detection mode (standard or foil rupture).
/// </summary>
public class DetectionModeAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<DetectionModeParameter>();
    }
}
