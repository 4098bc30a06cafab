/*
 * Describes the switch delay of speed channel 2 as a whole-number device variable in milliseconds,
 * titled "Switch delay".
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <summary>
/// Wraps the LongParameter given to the constructor and exposes it through ISpeed2DelayParameter.
/// </summary>
public class Speed2DelayParameter : LongParameterDecoratorBase, ISpeed2DelayParameter
{
    public Speed2DelayParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The builder bounds the value between 0 and 5000 milliseconds, so the largest delay it
        // allows is 5 seconds. The maximum is set before the minimum, and the unit is set last.
        return new LongParameterBuilder<Speed2DelayParameter>()
            .WithVariableId("SDL_DID_SPEED2_SWITCH_DELAY")
            .WithTitle("Switch delay")
            .WithMaxLimit(5000)
            .WithMinLimit(0)
            .WithUnit(Unit.Millisecond);
    }
}
