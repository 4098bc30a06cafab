/*
 * Declares two float temperature parameters, the lifetime maximum and the lifetime minimum, each a
 * decorator over a FloatParameter with a static builder. Both builders use Celsius units,
 * three-decimal formatting and a 2000 ms update interval. They differ only in variable id, title
 * and the interface they implement.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.Utils;


namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class HogLifetimeMaxTempParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), ITemperatureLifeTimeMaxParameter
{
    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<HogLifetimeMaxTempParameter>()
        .WithVariableId("SDL_DID_MON_MAX_TEMP")
        .WithTitle("Maximum")
        .WithUnit(Unit.Celsius)
        .WithNumberFormat(NumberFormat.ThreeDecimal)
        .WithUpdateIntervalMs(2000);
}

/// <summary>
/// This is the minimum counterpart to the class above, with the same unit, format and interval. It
/// implements the minimum interface and reads its own device variable.
/// </summary>
public class HogLifetimeMinTempParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), ITemperatureLifeTimeMinParameter
{
    public static IDeviceParameterBuilder GetBuilder() => new FloatParameterBuilder<HogLifetimeMinTempParameter>()
        .WithVariableId("SDL_DID_MON_MIN_TEMP")
        .WithTitle("Minimum")
        .WithUnit(Unit.Celsius)
        .WithNumberFormat(NumberFormat.ThreeDecimal)
        .WithUpdateIntervalMs(2000);
}
