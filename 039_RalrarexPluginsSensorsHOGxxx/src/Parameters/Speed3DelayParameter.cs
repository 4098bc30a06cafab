/*
 * Defines the speed 3 switch delay as an integer device parameter in milliseconds. It wraps a
 * LongParameter behind ISpeed3DelayParameter, and its static builder supplies the variable id, the
 * title, the unit and a fixed range.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class Speed3DelayParameter : LongParameterDecoratorBase, ISpeed3DelayParameter
{
    /// <summary>
    /// Only forwards the wrapped LongParameter to the decorator base; no fields are added.
    /// </summary>
    public Speed3DelayParameter(
        LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// The limits give a range of 0 to 5000 milliseconds, so the delay is at most five seconds and
    /// never negative.
    /// </summary>
    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<Speed3DelayParameter>()
            .WithVariableId("SDL_DID_SPEED3_SWITCH_DELAY")
            .WithTitle("Switch delay")
            .WithMaxLimit(5000)
            .WithMinLimit(0)
            .WithUnit(Unit.Millisecond);
}
