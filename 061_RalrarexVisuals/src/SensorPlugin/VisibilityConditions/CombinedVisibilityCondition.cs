/*
 * Merges several visibility conditions into one whose result is a predicate over all of them,
 * either a caller-supplied function or the And/Or operator. It subscribes to each child's
 * VisibilityChanged, re-evaluates the predicate on every notification, and raises its own event
 * only when its cached result flips. Dispose unsubscribes from the children but does not dispose
 * them.
 */
using MoreLinq.Extensions;
using System;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

public class CombinedVisibilityCondition : IVisibilityCondition
{
    public enum Operator
    {
        /// <summary>
        /// All sub <see cref="IVisibilityCondition"/> objects must return true for this
        /// condition to be true
        /// </summary>
        And,

        /// <summary>
        /// At lease one sub <see cref="IVisibilityCondition"/> objects must return true for this
        /// condition to be true
        /// </summary>
        Or
    }

    private readonly Func<IVisibilityCondition[], bool> _predicate;
    private readonly IVisibilityCondition[] _visibilityConditions;

    public CombinedVisibilityCondition(Func<IVisibilityCondition[], bool> predicate,
        params IVisibilityCondition[] visibilityConditions)
    {
        _predicate = predicate ?? throw new ArgumentNullException(nameof(predicate));
        _visibilityConditions = visibilityConditions;
        // Subscribing happens before the first evaluation, but no outside handler can be attached
        // yet, so the constructor's UpdateIsFulfilled only sets the initial state.
        _visibilityConditions.ForEach(x => x.VisibilityChanged += VisibilityCondition_OnVisibilityChanged);
        UpdateIsFulfilled();
    }

    /// <summary>
    /// With no children, And yields true and Or yields false, following All and Any on an empty
    /// array.
    /// </summary>
    public CombinedVisibilityCondition(Operator logicalOperator, params IVisibilityCondition[] visibilityConditions) :
        this(coll => logicalOperator == Operator.And ? coll.All(x => x.IsFulfilled) : coll.Any(x => x.IsFulfilled),
            visibilityConditions)
    {
    }

    public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

    public bool IsFulfilled { get; private set; }

    public void Dispose()
    {
        _visibilityConditions.ForEach(x => x.VisibilityChanged -= VisibilityCondition_OnVisibilityChanged);
    }

    private void VisibilityCondition_OnVisibilityChanged(object? sender, VisibilityChangedEventArgs e)
    {
        UpdateIsFulfilled();
    }

    private void UpdateIsFulfilled()
    {
        // IsFulfilled starts as false, so a predicate that is already true at construction flips
        // it here. Later, a child that fires without changing the overall result produces no
        // event.
        if (IsFulfilled == _predicate(_visibilityConditions)) return;
        IsFulfilled = !IsFulfilled;
        VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(IsFulfilled));
    }
}
