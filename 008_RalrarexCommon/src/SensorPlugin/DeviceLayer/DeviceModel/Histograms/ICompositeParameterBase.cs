/*
 * Base for items made of several values of a struct type T. ValuesChanged carries the whole
 * sequence rather than a single value, and ForceUpdate requests a refresh. It is IDisposable, so
 * its owner should dispose it when done.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;

public interface ICompositeParameterBase<T> : IDeviceAssignable, IUseSyncEngine, IHaveTitle, IDisposable where T : struct
{
    event EventHandler<ValueChangedEventArgs<IEnumerable<T>>> ValuesChanged;
    void ForceUpdate();
}
