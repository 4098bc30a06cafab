using System;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Common.Devices.CanOpen;

/// <summary>
/// Carries which CANopen device on which CAN channel was added or removed.
/// </summary>
public class CanOpenDeviceChangedEventArgs : EventArgs
{
    public enum CanOpenDeviceEvent
    {
        DeviceAdded,
        DeviceRemoved
    }

    public CanOpenDeviceChangedEventArgs(ICanChannel canChannel, ICanOpenDevice device, CanOpenDeviceEvent @event)
    {
        CanChannel = canChannel;
        Device = device;
        Event = @event;
    }

    public ICanChannel CanChannel { get; }
    public ICanOpenDevice Device { get; }
    public CanOpenDeviceEvent Event { get; }
}
