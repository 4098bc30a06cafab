/*
 * Compares a numeric parameter's scaled value with a fixed number, optionally inverted, and
 * reports changes in that result. It subscribes through SubscribeValueChanged at construction and
 * keeps the last reported result. It raises VisibilityChanged only when a new value flips that
 * result, and Dispose unsubscribes.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

public class ValueVisibilityCondition : IVisibilityCondition
{
    private readonly bool _invert;
    private readonly INumericParameter _parameter;
    private readonly double _requiredValue;
    private bool _oldIsFulfilled;

    public ValueVisibilityCondition(INumericParameter parameter, double requiredValue, bool invert = false)
    {
        _parameter = parameter;
        _requiredValue = requiredValue;
        _invert = invert;
        // The result is captured before subscribing, so the first value change is compared against
        // the starting result.
        _oldIsFulfilled = IsFulfilled;
        _parameter.SubscribeValueChanged(Parameter_ValueChanged);
    }

    public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

    /// <summary>
    /// Equal and NotEqual come from Ralrarex.Common.Utils; their tolerance rules decide how close a
    /// double must be to count as equal.
    /// </summary>
    public bool IsFulfilled =>
        !_invert
            ? _parameter.ScaledValue.Equal(_requiredValue)
            : _parameter.ScaledValue.NotEqual(_requiredValue);

    public void Dispose()
    {
        _parameter.UnsubscribeValueChanged(Parameter_ValueChanged);
    }

    private void Parameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        // For example, with required value 2 and no inversion, a change from 2 to 3 raises false,
        // and a further change to 4 raises nothing.
        if (_oldIsFulfilled == IsFulfilled) return;
        VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(IsFulfilled));
        _oldIsFulfilled = IsFulfilled;
    }
}
