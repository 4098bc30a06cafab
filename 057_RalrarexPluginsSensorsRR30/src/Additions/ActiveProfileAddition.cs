using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.RR30.Additions;

/// <summary>
/// The active application profile, which the predefined profiles group shows.
/// </summary>
public class ActiveProfileAddition : DeviceModelAdditionBase
{
    /// <summary>
    /// The models pass true for the double-peak model 5007 and false for the others; nothing in the
    /// tree tells what the flag changes, so it is taken and not read.
    /// </summary>
    public ActiveProfileAddition(bool isDoublePeakModel)
    {
    }

    public override void AttachParameters()
    {
        AttachParameter<ActiveProfileParameter>();
    }
}
