/*
 * Adds a name, a signal id and a millisecond interval to the DeviceModel description contract that
 * shares its simple name.
 */
using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface IDeviceSignalDescription : DeviceModel.Signals.SignalDescription.IDeviceSignalDescription
    {
        string Name { get; }
        string SignalId { get; }
        double IntervalMs { get; }
    }
}
