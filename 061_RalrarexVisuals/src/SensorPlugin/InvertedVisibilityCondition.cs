/*
 * Wraps another visibility condition, reports its negation and re-raises each of its change events
 * with the opposite state. It takes ownership of the wrapped condition: Dispose both detaches the
 * handler and disposes that condition.
 */
using System;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.SensorPlugin
{
    public class InvertedVisibilityCondition : IVisibilityCondition, IDisposable
    {
        private readonly IVisibilityCondition _wrappedVisibilityCondition;

        public InvertedVisibilityCondition(IVisibilityCondition wrappedVisibilityCondition)
        {
            _wrappedVisibilityCondition = wrappedVisibilityCondition;

            _wrappedVisibilityCondition.VisibilityChanged += WrappedVisibilityCondition_VisibilityChanged;
        }

        /// <inheritdoc />
        public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;
        /// <inheritdoc />
        public bool IsFulfilled => !_wrappedVisibilityCondition.IsFulfilled;

        /// <inheritdoc />
        public void Dispose()
        {
            _wrappedVisibilityCondition.VisibilityChanged -= WrappedVisibilityCondition_VisibilityChanged;
            _wrappedVisibilityCondition.Dispose();
        }

        private void WrappedVisibilityCondition_VisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            // Negates the state carried by the event rather than rereading IsFulfilled, so it
            // mirrors exactly what the wrapped condition reported.
            VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(!e.VisibilityState));
        }
    }
}
