/*
 * Observable, disposable holder of whether one condition is currently fulfilled.
 */
using System;
using System.ComponentModel;

namespace Ralrarex.Common.Devices.DeviceMenu;

public interface IConditionHandler : INotifyPropertyChanged, IDisposable
{
    bool IsConditionFulfilled { get; }
}
