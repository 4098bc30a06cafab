/*
 * Describes the device variable that holds the lower speed limit of speed channel 2. It has the
 * same float type, title "Lower limit" and hertz unit as the matching speed 1 parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Shares ISpeedLowerLimitParameter with the speed 1 lower limit, so the two channels are told
/// apart only by their variable ids.
/// </summary>
public class Speed2LowerLimitParameter : FloatParameterDecoratorBase, ISpeedLowerLimitParameter
{
    public Speed2LowerLimitParameter(FloatParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Sets no minimum or maximum limit, only the variable id, the title and the hertz unit.
        return new FloatParameterBuilder<Speed2LowerLimitParameter>()
            .WithVariableId("SDL_DID_SPEED2_LOWER_LIMIT")
            .WithTitle("Lower limit")
            .WithUnit(Unit.Hertz);
    }
}
