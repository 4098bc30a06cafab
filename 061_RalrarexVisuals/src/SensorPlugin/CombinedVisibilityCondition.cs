/*
 * Combines several child visibility conditions through a predicate, either supplied directly or
 * built from And/Or, and recomputes it whenever any child reports a change. The result is cached
 * in IsFulfilled, and VisibilityChanged fires only when it flips. Dispose detaches from the
 * children without disposing them.
 */
using System;
using Ralrarex.Common.Interfaces;
using MoreLinq;
using System.Linq;

namespace Ralrarex.Visuals.SensorPlugin
{
    public class CombinedVisibilityCondition : IVisibilityCondition, IDisposable
    {
        public enum Operator
        {
            And,
            Or
        }

        private readonly Func<IVisibilityCondition[], bool> _predicate;
        private readonly IVisibilityCondition[] _visibilityConditions;

        public CombinedVisibilityCondition(Func<IVisibilityCondition[], bool> predicate, params IVisibilityCondition[] visibilityConditions)
        {
            _predicate = predicate ?? throw new ArgumentNullException(nameof(predicate));
            _visibilityConditions = visibilityConditions;

            _visibilityConditions.ForEach(x => x.VisibilityChanged += VisibilityCondition_OnVisibilityChanged);

            // IsFulfilled starts false, so this sets the initial value; any event raised here
            // reaches no subscriber yet.
            UpdateIsFulfilled();
        }

        /// <summary>
        /// All over an empty array yields true and Any yields false, so an empty And condition is
        /// fulfilled and an empty Or condition is not.
        /// </summary>
        public CombinedVisibilityCondition(Operator logicalOperator, params IVisibilityCondition[] visibilityConditions) : this(
            coll => logicalOperator == Operator.And ? coll.All(x => x.IsFulfilled) : coll.Any(x => x.IsFulfilled),
            visibilityConditions)
        {
        }

        /// <inheritdoc />
        public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;
        /// <inheritdoc />
        public bool IsFulfilled { get; private set; }


        public void Dispose()
        {
            _visibilityConditions.ForEach(x => x.VisibilityChanged -= VisibilityCondition_OnVisibilityChanged);
        }

        private void VisibilityCondition_OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            UpdateIsFulfilled();
        }

        private void UpdateIsFulfilled()
        {
            bool isFulfilled = _predicate(_visibilityConditions);
            if (!isFulfilled.Equals(IsFulfilled))
            {
                // The new value differs from the old boolean, so negating it is the same as
                // assigning isFulfilled.
                IsFulfilled = !IsFulfilled;

                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(IsFulfilled));
            }
        }
    }
}
