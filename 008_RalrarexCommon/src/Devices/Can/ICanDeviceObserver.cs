using System;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// Observes a CAN device and raises events in case of device state changes.
/// </summary>
public interface ICanDeviceObserver<T> : IDisposable where T : EventArgs
{
    /// <summary>
    /// Raised when the observed device stops answering.
    /// </summary>
    event EventHandler<T> DeviceOfflineDetected;

    /// <summary>
    /// Lets callers pause reporting without disposing the observer.
    /// </summary>
    bool ObservationEnabled { get; set; }

    void StartObserving();
}
