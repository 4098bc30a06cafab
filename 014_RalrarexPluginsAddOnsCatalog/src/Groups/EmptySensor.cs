/*
 * Implements IIoLinkSensor with fixed placeholder answers, so a sensor object can exist with only
 * vendor and device ids. Most reference-typed members return null despite non-nullable signatures,
 * and GetSignals and both GetVariable overloads return null or default, so reading them yields
 * nothing usable.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Signals;

namespace Ralrarex.Plugins.AddOns.Catalog.Groups;

/// <summary>
/// Dummy sensor that only carries a vendor id and a device id.
/// </summary>
public class EmptySensor : IIoLinkSensor
{
#pragma warning disable CS0067
    /// <summary>
    /// These events are declared only to satisfy the interface and are never raised here, which is
    /// why warning CS0067 is suppressed around them.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;
    public event EventHandler<EventOccuredEventArgs>? EventOccurred;
    public event EventHandler<VariableRefreshTriggeredEventArgs>? VariablesRefreshTriggered;
    public event EventHandler? VariableWrittenEvent;
    public event EventHandler? SensorDisposingEvent;
#pragma warning restore CS0067

    public EmptySensor(int vendorId, int deviceId)
    {
        VendorId = vendorId;
        DeviceId = deviceId;
        // Unlike most reference members, DeviceInfo holds a real, freshly created object.
        DeviceInfo = new Ralrarex.Common.Devices.IoLink.DeviceInfo();
    }

    public IIdentity Identity => null!;

    public System.Collections.Generic.IEnumerable<IDevice> SubDevices => null!;

    public IDeviceInfo DeviceInfo { get; }

    public string ProductId => null!;

    public IIoLinkPort Port => null!;

    public int DeviceId { get; }

    public string CurrentIodd => null!;

    public int VendorId { get; }

    public string CompatibilityId => null!;

    public IIoLinkSensorIoddExtensions IoddExt => null!;

    public System.Collections.Generic.IEnumerable<Event> Events => null!;

    public bool HasIodd => false;

    /// <summary>
    /// HasDescription mirrors HasIodd, so both stay false.
    /// </summary>
    public bool HasDescription => HasIodd;

    public bool IsOperational => false;

    public System.Collections.Generic.IEnumerable<ISignal> GetSignals()
    {
        return null!;
    }

    /// <summary>
    /// This returns an empty sequence rather than null, so enumerating Variables, unlike SubDevices
    /// or Events, does not throw.
    /// </summary>
    public System.Collections.Generic.IEnumerable<ISensorVariable> Variables => Enumerable.Empty<ISensorVariable>();

    /// <summary>
    /// The argument is ignored, so HasIodd stays false after the call.
    /// </summary>
    public void SetIodd(Iodd iodd)
    {
    }

    public T GetVariable<T>(string? variableId, int subIndex = 0) where T : ISensorVariable
    {
        return default!;
    }

    public T GetVariable<T>(int variableIndex, int subIndex = 0) where T : ISensorVariable
    {
        return default!;
    }

    public void Dispose()
    {
    }
}
