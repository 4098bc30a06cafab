using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Peak;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The extended signal processing the signal processing group shows in its expert section.
/// </summary>
public class ExtendedSignalProcessingAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<ObjectTrackingModeParameter>();
        AttachParameter<PeakFilterTimeParameter>();
        AttachParameter<HoldTimeParameter>();
    }
}
