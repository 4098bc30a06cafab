/*
 * A disposable source of events that report changes in sensor state and in the text that goes with
 * it.
 */
using Ralrarex.Plugins.Sensors.R600V.Groups.GroupComponents;
using System;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane.DeviceState;

public interface IDeviceStateHandler : IDisposable
{
    event EventHandler<SensorState> StateChanged;
    event EventHandler<string> TextChanged;
}
