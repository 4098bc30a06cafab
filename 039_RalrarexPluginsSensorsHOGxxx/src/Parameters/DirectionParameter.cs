/*
 * Wraps the device direction setting, which switches between the CW and CCW states, and keeps the
 * position conversion factor in step with it. On every value change the handler sets Factor to the
 * angle per count, negated when the state is CCW. Dispose removes that handler before disposing
 * the base.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

using System.ComponentModel;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

public class DirectionParameter : LongParameterDecoratorBase, IDirectionParameter
{
    /// <summary>
    /// Spreads 360 degrees over 2^22 counts, which is about 0.0000858 degrees per count.
    /// </summary>
    public readonly double _positionFactor = 1.0 / (Math.Pow(2, 22)) * 360;

    public DirectionParameter(LongParameter parameter) : base(parameter)
    {
        ValueChanged += DirectionParameter_ValueChanged;
    }

    public override void Dispose()
    {
        ValueChanged -= DirectionParameter_ValueChanged;

        base.Dispose();
    }

    private void DirectionParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        // Any state other than Ccw counts as the positive direction.
        var factor = !ActualStateFlag.Equals(States.Ccw) ? 1 : -1;
        Factor = _positionFactor * factor;
    }

    public bool DirectionIsCw()
    {
        return IsStateActive(States.Cw);
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<DirectionParameter>()
            .WithVariableId("SDL_DID_INVERT_DIRECTION")
            .WithTitle("Direction (Upcounting)")
            .WithStates<States>();
    }

    public enum States
    {
        [Description("CW")]
        Cw = 0,

        [Description("CCW")]
        Ccw = 1
    }
}
