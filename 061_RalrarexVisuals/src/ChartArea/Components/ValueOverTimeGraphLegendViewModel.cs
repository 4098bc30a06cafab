/*
 * Keeps an observable list of value-over-time graphs for a chart legend and reports the legend as
 * visible only while it holds more than one graph. Each add, remove, replace, move or reset of the
 * list raises a change notice for IsVisible, and Dispose detaches that handler.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using Caliburn.Micro;

using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;

namespace Ralrarex.Visuals.ChartArea.Components
{
    public class ValueOverTimeGraphLegendViewModel : PropertyChangedBase, IDisposable
    {
        public ValueOverTimeGraphLegendViewModel()
        {
            Graphs = new ObservableCollection<IValueOverTimeGraph>();
            Graphs.CollectionChanged += Items_CollectionChanged;
        }

        public ObservableCollection<IValueOverTimeGraph> Graphs { get; }

        public bool IsVisible => Graphs.Count > 1;

        public void Dispose()
        {
            Graphs.CollectionChanged -= Items_CollectionChanged;
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyOfPropertyChange(nameof(IsVisible));
        }
    }
}
