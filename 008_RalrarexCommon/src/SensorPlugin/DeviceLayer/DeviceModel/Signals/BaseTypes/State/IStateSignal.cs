/*
 * Process-data signal contract for states; it adds only a Signaled event that carries
 * StateSignaledEventArgs.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State
{
    public interface IStateSignal : IDevicePdiSignal
    {
        event EventHandler<StateSignaledEventArgs> Signaled;
    }
}
