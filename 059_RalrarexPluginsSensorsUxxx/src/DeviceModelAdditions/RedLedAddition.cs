/*
 * Attaches the red LED mode parameter to the device model and gives it one extra named state.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Led;

namespace Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;

/// <summary>
/// Represents a configuration for RedLed.
/// </summary>
public class RedLedAddition : DeviceModelAdditionBase
{
    /// <inheritdoc />
    public override void AttachParameters()
    {
        // Raw value 2 is given the Inverted state defined on the shared LED mode base class.
        AttachParameter<RedLedModeParameter>()
            .WithState(2, LedModeParameterBase.States.Inverted);
    }
}
