/*
 * Defines the direction output logic setting for SDL_DID_DIRECTION_POLARITY, titled Logic, on the
 * shared polarity base type. The builder replaces the default states so that raw value 0 means
 * active high and raw value 1 means active low.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using System.Collections.Generic;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

public class DirectionPolarityParameter : PolarityParameterBase
{
    public DirectionPolarityParameter(LongParameter parameter) : base(parameter)
    { }

    /// <summary>
    /// The overwriting states map each raw device value to one of the polarity base's states.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder() =>
        new LongParameterBuilder<DirectionPolarityParameter>()
            .WithVariableId("SDL_DID_DIRECTION_POLARITY")
            .WithTitle("Logic")
            .WithOverwritingStates(new List<DeviceState>
            {
                new(0, States.ActiveHigh),
                new(1, States.ActiveLow),
            });
}
