/*
 * A disposable condition whose fulfilment can change and is announced through VisibilityChanged.
 */
using System;

namespace Ralrarex.Visuals.SensorPlugin
{
    public interface IVisibilityCondition : IDisposable
    {
        event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

        bool IsFulfilled { get; }
    }
}
