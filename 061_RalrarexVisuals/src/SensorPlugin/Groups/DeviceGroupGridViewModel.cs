/*
 * Lays device group components out in rows under fixed column headers and can show only the first
 * N rows, where N comes from an observable. Every row is kept in _allRowItems, while RowItems
 * holds the visible leading rows bound by the view. RowItems is resynchronised whenever
 * _allRowItems changes and is trimmed or extended whenever the row count changes. Components reach
 * the container's DeviceGroupComponents only through AddRow, so activation, disposal and access
 * restriction still reach them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    /// <summary>
    ///     Represents the base class for a component of the device group which is shown in the main view (i.e. buttons and text
    ///     blocks). This client must *not* create new component views to enhance the device group functionality.
    /// </summary>
    public abstract class DeviceGroupGridViewModel : DeviceGroupComponentsContainerViewModelBase
    {
        private readonly System.IDisposable _rowCountProviderSubscription;

        private readonly BindableCollection<DeviceGroupGridRow> _allRowItems = new BindableCollection<DeviceGroupGridRow>();
        /// <summary>
        /// int.MaxValue means every row is visible when no row count provider is given.
        /// </summary>
        private int _rowCount = int.MaxValue;

        public BindableCollection<DeviceGroupGridRow> RowItems { get; } = new BindableCollection<DeviceGroupGridRow>();

        protected DeviceGroupGridViewModel(IEnumerable<string> columnHeaders, IObservable<int> rowCountProvider = null)
        {
            ColumnHeaders = new ObservableCollection<string>(columnHeaders);
            _allRowItems.CollectionChanged += AllRowItems_CollectionChanged;

            if (rowCountProvider == null)
            {
                return;
            }

            // The current count is applied before subscribing, so the limit holds before the first
            // notification arrives.
            SetRowCount(rowCountProvider.GetCurrent());
            _rowCountProviderSubscription = System.ObservableExtensions.Subscribe(rowCountProvider, count => SetRowCount(count));
        }

        public ObservableCollection<string> ColumnHeaders { get; }

        public void AddRow(IEnumerable<IScreen> components)
        {
            // The row goes into _allRowItems before it is filled, so the visible-row sync sees the
            // row object itself; its columns are added afterwards.
            var row = _allRowItems.AddChained(new DeviceGroupGridRow());
            // The components are materialised once, so the row and the container receive the same
            // instances.
            var items = components.ToList();
            row.FillRow(items);

            foreach (var c in items)
            {
                // base is needed because this class's AddComponent override throws.
                base.AddComponent(c);
            }
        }

        public override T AddComponent<T>(T component)
        {
            throw new System.InvalidOperationException("Use AddRow instead of AddComponent");
        }

        public override void Dispose()
        {
            // The handler is detached before RowItems is cleared, so teardown does not trigger
            // another sync.
            _allRowItems.CollectionChanged -= AllRowItems_CollectionChanged;
            _rowCountProviderSubscription?.Dispose();
            RowItems.Clear();
            base.Dispose();
        }

        private void AllRowItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Rows that are no longer in _allRowItems are dropped from the visible list first.
            var itemsToRemove = RowItems.Except(_allRowItems).ToArray();

            if (itemsToRemove.Length > 0)
            {
                RowItems.RemoveRange(itemsToRemove);
            }

            var visibleItems = _allRowItems.Take(_rowCount).ToArray();

            // Visible slot i is appended if it does not exist yet, otherwise replaced. Example:
            // with a count of 2 and rows A, B, C, an empty RowItems becomes A, B.
            for (var i = 0; i < visibleItems.Length; i++)
            {
                var visibleItem = visibleItems[i];

                if (RowItems.Count < i + 1)
                {
                    RowItems.Add(visibleItem);
                }
                else
                {
                    RowItems.RemoveAt(i);
                    RowItems.Insert(i, visibleItem);
                }
            }
        }

        private void SetRowCount(int count)
        {
            _rowCount = count;

            if (RowItems.Count == _rowCount)
            {
                return;
            }

            // Example: 3 visible rows and a new count of 1 removes the last 2. With 2 visible
            // rows, 4 stored rows and a count of 5, Skip(2).Take(3) adds the remaining 2.
            if (RowItems.Count > _rowCount)
            {
                RowItems.RemoveRange(RowItems.TakeLast(RowItems.Count - _rowCount).ToArray());
                return;
            }

            RowItems.AddRange(_allRowItems.Skip(RowItems.Count).Take(_rowCount - RowItems.Count));
        }
    }
}
