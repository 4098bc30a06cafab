/*
 * Holds a fixed visibility answer set at construction; it never raises VisibilityChanged and has
 * nothing to release on Dispose.
 */
using System;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.SensorPlugin
{
    public class ConstantVisibilityCondition : IVisibilityCondition, IDisposable
    {
        public ConstantVisibilityCondition(bool isFulfilled)
        {
            IsFulfilled = isFulfilled;
        }

        /// <inheritdoc />
        public event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;
        /// <inheritdoc />
        public bool IsFulfilled { get; }

        /// <inheritdoc />
        public void Dispose()
        { }
    }
}
