using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

namespace Ralrarex.Plugins.Sensors.EBxxx.DeviceModelAdditions;

/// <summary>
/// Marks the models with a local user interface (its documents show only where a model has this
/// addition) and adds the LED mode that the local user interface group shows.
/// </summary>
public class LedAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<GreenLedModeParameter>();
    }
}
