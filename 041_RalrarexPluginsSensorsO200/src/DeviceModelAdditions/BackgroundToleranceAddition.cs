using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the background tolerance that the SSC 1 configuration group shows.
/// </summary>
public class BackgroundToleranceAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<BackGroundToleranceParameter>();
    }
}
