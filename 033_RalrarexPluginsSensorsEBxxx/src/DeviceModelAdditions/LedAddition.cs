using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

/// <summary>
/// Marks the models with a local user interface (its documents show only where a model has this
/// addition) and adds the LED modes that the local user interface group shows, the green and the
/// yellow of V_LedSettings (as the sensors' LED settings name them).
/// </summary>
public class LedAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<GreenLedModeParameter>();
        AttachParameter<YellowLedModeParameter>();
    }
}
