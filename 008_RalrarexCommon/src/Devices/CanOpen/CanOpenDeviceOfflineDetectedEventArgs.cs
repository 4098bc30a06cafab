using System;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Raised when a CANopen device's heartbeat stopped.
/// </summary>
public class CanOpenDeviceOfflineDetectedEventArgs : EventArgs
{
    public CanOpenDeviceOfflineDetectedEventArgs(ICanOpenDevice device)
    {
        Device = device;
    }

    public ICanOpenDevice Device { get; }
}
