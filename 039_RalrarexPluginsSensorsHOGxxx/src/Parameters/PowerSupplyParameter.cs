/*
 * Wraps a float parameter as the power-supply setting by handing it to the float decorator base,
 * and offers a static builder template that describes it in volts with a 5 to 30 range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <inheritdoc cref="IPowerSupplyParameter" />
public class PowerSupplyParameter : FloatParameterDecoratorBase, IPowerSupplyParameter
{
    /// <inheritdoc />
    public PowerSupplyParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Gets a template of <see cref="IPowerSupplyParameter"/> with default values.
    /// </summary>
    /// <returns />
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Every call returns a new builder, so changes one caller makes to its template do not
        // reach another caller's template.
        return new FloatParameterBuilder<PowerSupplyParameter>()
            .WithVariableId("SDL_DID_POWER_SUPPLY")
            .WithUnit(Unit.Volt)
            .WithTitle("Power supply")
            .WithMinLimit(5)
            .WithMaxLimit(30);
    }
}
