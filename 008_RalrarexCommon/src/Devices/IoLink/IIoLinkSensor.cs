/*
 * IO-Link sensor with device info, its port, IODD extensions and an event list; it raises events
 * for device events and variable writes.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Import.IoLink;

namespace Ralrarex.Common.Devices.IoLink;

public interface IIoLinkSensor : ISensor, IIoddConsumer
{
    event EventHandler<PluginInterfaces.IoLinkMaster.EventOccuredEventArgs> EventOccurred;
    event EventHandler VariableWrittenEvent;

    IDeviceInfo DeviceInfo { get; }
    string ProductId { get; }
    IIoLinkPort Port { get; }
    IIoLinkSensorIoddExtensions IoddExt { get; }
    IEnumerable<Event> Events { get; }
    bool HasIodd { get; }
}
