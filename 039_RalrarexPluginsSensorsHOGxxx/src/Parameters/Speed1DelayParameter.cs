/*
 * Wraps a long parameter as the first speed's switch delay, implementing both the specific and the
 * general speed-delay interface, and offers a static builder template with a millisecond range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <inheritdoc cref="ISpeed1DelayParameter" />
public class Speed1DelayParameter : LongParameterDecoratorBase, ISpeed1DelayParameter, ISpeedDelayParameter
{
    /// <inheritdoc />
    public Speed1DelayParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Gets a template of <see cref="ISpeed1DelayParameter"/> with default values.
    /// </summary>
    /// <returns />
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The template bounds the delay from 0 to 5000 milliseconds, which is up to five seconds;
        // in this chain the limits are set before the unit.
        return new LongParameterBuilder<Speed1DelayParameter>()
            .WithVariableId("SDL_DID_SPEED1_SWITCH_DELAY")
            .WithTitle("Switch delay")
            .WithMaxLimit(5000)
            .WithMinLimit(0)
            .WithUnit(Unit.Millisecond);
    }
}
