using System;

namespace Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

/// <summary>
/// A <c>VisibilityCondition</c> subscribes to a given service and calculates <c>IsFulfilled</c> depending on the state of the service.
/// </summary>
public interface IVisibilityCondition : IDisposable {
    /// <summary>
    /// Emitted when <c>IsFulfilled</c> has changed.
    /// ViewModels which uses this condition may subscribe to this event and update the visibility accordingly.
    /// A condition may or may not have the backing <c>IHaveVisibility.Visiblity</c>, so emitting this event is mandatory.
    /// </summary>
    event EventHandler<VisibilityChangedEventArgs> VisibilityChanged;

    /// <summary>
    /// Gets the current result of this condition.
    /// </summary>
    bool IsFulfilled { get; }
}
