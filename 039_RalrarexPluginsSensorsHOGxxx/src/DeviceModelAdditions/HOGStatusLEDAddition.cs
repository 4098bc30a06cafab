using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

namespace Ralrarex.Plugins.Sensors.HOGxxx.DeviceModelAdditions;

/// <summary>
/// The status LED's state of the encoders that have one.
/// </summary>
public class HOGStatusLEDAddition : DeviceModelAdditionBase
{
    public override void AttachSignals()
    {
        DeviceModel.AttachSignal<HOGLEDStateSignal>();
    }
}
