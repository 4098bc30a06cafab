/*
 * PDI signal that raises Signaled with StateSignaledEventArgs.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IStateSignal : IDevicePdiSignal
    {
        event EventHandler<StateSignaledEventArgs> Signaled;
    }
}
