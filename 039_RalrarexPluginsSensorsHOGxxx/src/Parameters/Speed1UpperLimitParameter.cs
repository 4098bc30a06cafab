/*
 * Describes the device variable that holds the upper speed limit of speed channel 1. The value is
 * a float, titled "Upper limit" and given in hertz, and pairs with the lower-limit parameter of
 * the same channel.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Wraps the FloatParameter passed to the constructor and exposes it through
/// ISpeedUpperLimitParameter.
/// </summary>
public class Speed1UpperLimitParameter : FloatParameterDecoratorBase, ISpeedUpperLimitParameter
{
    public Speed1UpperLimitParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sets a variable id, a title and the hertz unit only, with no minimum or maximum limit.
        return new FloatParameterBuilder<Speed1UpperLimitParameter>()
            .WithVariableId("SDL_DID_SPEED1_UPPER_LIMIT")
            .WithTitle("Upper limit")
            .WithUnit(Unit.Hertz);
    }
}
