/*
 * Reports the negation of a wrapped condition and relays its change notifications with the state
 * flipped. It takes over the wrapped condition: Dispose unsubscribes and then disposes it, unlike
 * the combined condition, which leaves its children alone.
 */
using System;

namespace Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

public class InvertedVisibilityCondition : IVisibilityCondition
{
    private readonly IVisibilityCondition _wrappedVisibilityCondition;

    public InvertedVisibilityCondition(IVisibilityCondition wrappedVisibilityCondition)
    {
        _wrappedVisibilityCondition = wrappedVisibilityCondition;
        _wrappedVisibilityCondition.VisibilityChanged += WrappedVisibilityCondition_VisibilityChanged;
    }

    public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

    public bool IsFulfilled => !_wrappedVisibilityCondition.IsFulfilled;

    public void Dispose()
    {
        _wrappedVisibilityCondition.VisibilityChanged -= WrappedVisibilityCondition_VisibilityChanged;
        _wrappedVisibilityCondition.Dispose();
    }

    private void WrappedVisibilityCondition_VisibilityChanged(object? sender, VisibilityChangedEventArgs e)
    {
        // This uses the event's own state rather than rereading IsFulfilled, so a wrapped change
        // to true is reported as false.
        VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(!e.VisibilityState));
    }
}
