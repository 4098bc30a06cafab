/*
 * A condition with a fixed result; it never raises VisibilityChanged and Dispose does nothing, so
 * it never causes a parent condition to update.
 */
using System;

namespace Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

public class ConstantVisibilityCondition : IVisibilityCondition
{
    public ConstantVisibilityCondition(bool isFulfilled)
    {
        IsFulfilled = isFulfilled;
    }

    public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

    public bool IsFulfilled { get; }

    public void Dispose()
    {
    }
}
