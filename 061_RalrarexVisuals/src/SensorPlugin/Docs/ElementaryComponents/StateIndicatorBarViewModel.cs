/*
 * Holds an ordered, observable list of indicator view models for binding. AddIndicator appends an
 * item and returns the same instance, so callers keep a typed reference. Dispose only clears the
 * list and does not dispose the items themselves.
 */
using System;
using System.Collections.ObjectModel;
using Ralrarex.Common.SensorPlugin;
using Caliburn.Micro;
using PropertyChangedBase = Caliburn.Micro.PropertyChangedBase;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents
{
    public class StateIndicatorBarViewModel : PropertyChangedBase, IDeviceDocComponent, IDisposable
    {
        public ObservableCollection<PropertyChangedBase> Items { get; } = new ObservableCollection<PropertyChangedBase>();

        public void Dispose()
        {
            Items.Clear();
        }

        public TItem AddIndicator<TItem>(TItem item) where TItem : PropertyChangedBase
        {
            Items.Add(item);
            return item;
        }
    }
}
