/*
 * Describes the device variable that holds the lower speed limit of speed channel 1. The value is
 * a float, titled "Lower limit" and given in hertz.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Wraps the FloatParameter passed to the constructor, so it can be used wherever
/// ISpeedLowerLimitParameter is expected.
/// </summary>
public class Speed1LowerLimitParameter : FloatParameterDecoratorBase, ISpeedLowerLimitParameter
{
    public Speed1LowerLimitParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The builder is typed on this class and sets a variable id, a title and the hertz unit.
        // Unlike the switch delay, it sets no minimum or maximum limit.
        return new FloatParameterBuilder<Speed1LowerLimitParameter>()
            .WithVariableId("SDL_DID_SPEED1_LOWER_LIMIT")
            .WithTitle("Lower limit")
            .WithUnit(Unit.Hertz);
    }
}
