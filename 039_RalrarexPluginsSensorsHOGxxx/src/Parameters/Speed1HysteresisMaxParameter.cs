/*
 * Wraps a float parameter as the first speed's maximum hysteresis through the float decorator
 * base, and offers a static builder template measured in revolutions per second.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <inheritdoc cref="ISpeedHysteresisParameter" />
public class Speed1HysteresisMaxParameter : FloatParameterDecoratorBase, ISpeedHysteresisParameter
{
    /// <inheritdoc />
    public Speed1HysteresisMaxParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Gets a template of <see cref="ISpeedHysteresisParameter"/> with default values.
    /// </summary>
    /// <returns />
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Each call makes a new builder limited to 0 through 50 revolutions per second, titled
        // just "Hysteresis" while the variable id marks it as the maximum value.
        return new FloatParameterBuilder<Speed1HysteresisMaxParameter>()
            .WithVariableId("SDL_DID_SPEED1_HYSTERESIS_MAX")
            .WithTitle("Hysteresis")
            .WithUnit(Unit.RevolutionsPerSecond)
            .WithMinLimit(0)
            .WithMaxLimit(50);
    }
}
