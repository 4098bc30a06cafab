/*
 * One port of an IO-Link master that acts as a device and signal source. It tracks its mode, state
 * and attached sensor, and raises events on state changes and on sensor connect or disconnect.
 */
using System;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.IoLink;

public interface IIoLinkPort : IDevice, ISignalSource
{
    event EventHandler<IoLinkPortStateChangedEventArgs> StateChanged;
    event EventHandler<IoLinkPortSensorChangedEventArgs> SensorConnected;
    event EventHandler<IoLinkPortSensorChangedEventArgs> SensorDisconnected;
    int PortNumber { get; }
    string PortName { get; }
    IPortApi PortApi { get; }
    IIoLinkSensor Sensor { get; }
    Mode Mode { get; }
    IoLinkPortState State { get; }
    void Initialize();
    void DeInitialize();
}
