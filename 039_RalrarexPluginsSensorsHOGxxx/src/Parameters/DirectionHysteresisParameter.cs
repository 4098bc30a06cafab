/*
 * Declares the direction hysteresis setting as a unitless float bound to
 * SDL_DID_DIRECTION_HYSTERESIS, titled Hysteresis and limited to 1 through 50. The builder is the
 * only added member, and its behaviour comes from the float decorator base.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Common.Utils;

public class DirectionHysteresisParameter(FloatParameter parameter) : FloatParameterDecoratorBase(parameter), IDirectionHysteresisParameter
{
    public static IDeviceParameterBuilder GetBuilder() =>
        new FloatParameterBuilder<DirectionHysteresisParameter>()
            .WithVariableId("SDL_DID_DIRECTION_HYSTERESIS")
            .WithTitle("Hysteresis")
            .WithMaxLimit(50)
            .WithMinLimit(1)
            .WithUnit(Unit.None);
}
