/*
 * Defines the startup polarity setting for SDL_DID_DIRECTION_STARTUP, titled Polarity on startup,
 * on the shared polarity base type. Its builder overrides the states so that raw 0 is High and raw
 * 1 is Low, each with its own display text.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using System.Collections.Generic;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

public class DirectionStartupParameter : PolarityParameterBase
{
    public DirectionStartupParameter(LongParameter parameter) : base(parameter)
    { }

    /// <summary>
    /// Unlike the Logic setting, each state here carries an explicit label string.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<DirectionStartupParameter>()
            .WithVariableId("SDL_DID_DIRECTION_STARTUP")
            .WithTitle("Polarity on startup")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, States.High, "High"),

                new(1, States.Low, "Low"),
            });
}
