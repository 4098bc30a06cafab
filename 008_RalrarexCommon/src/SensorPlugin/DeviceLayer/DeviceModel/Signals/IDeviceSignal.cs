/*
 * Central device signal contract: a general ISignal that can also be assigned to a device, is
 * managed, has a title, metadata and an active state, and must be disposed. It adds an underlying
 * BaseSignal and a plain event for changes to it.
 */
using System;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals
{
    public interface IDeviceSignal : IDeviceAssignable, IManagedDeviceItem, ISignal, IHaveMetaData, IHaveIsActiveState, IHaveTitle, IDisposable
    {
        event EventHandler BaseSignalChanged;
        ISignal BaseSignal { get; }
    }
}
