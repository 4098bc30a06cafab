using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Speed 2 hysteresis, typed as ISpeedHysteresisParameter.
/// </summary>
public class Speed2HysteresisMaxParameter : FloatParameterDecoratorBase, ISpeedHysteresisParameter
{
    public Speed2HysteresisMaxParameter(FloatParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The unit is revolutions per second, as for speed 1, next to the speed limits in hertz; the
    /// allowed range is 0 to 50 inclusive.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new FloatParameterBuilder<Speed2HysteresisMaxParameter>()
            .WithVariableId("SDL_DID_SPEED2_HYSTERESIS_MAX")
            .WithTitle("Hysteresis")
            .WithUnit(Unit.RevolutionsPerSecond)
            .WithMinLimit(0).WithMaxLimit(50);
    }
}
