/*
 * Holds an ordered list of indicator view models for a bar. AddIndicator appends one and returns
 * it with its own type so the caller can keep using it, and Dispose empties the list.
 */
using System;
using System.Collections.ObjectModel;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.StateIndicatorBar
{
    public class StateIndicatorBarViewModel : PropertyChangedBase, IDeviceDocComponent, IDisposable
    {
        public ObservableCollection<PropertyChangedBase> Items { get; } = new();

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
