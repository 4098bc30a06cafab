/*
 * Lays out components as grid rows. AddRow stores each row in an internal full list and registers
 * its components with the base container. RowItems, the bound list, mirrors only the first rows up
 * to a row count. The count starts unlimited and, if a provider is given, takes its current value
 * and then its updates through a subscription. Any change to the full list rebuilds RowItems in
 * order, and a count change adds or drops rows at the end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public abstract class DeviceGroupGridViewModel : DeviceGroupComponentsContainerBaseViewModel
{
    private readonly BindableCollection<DeviceGroupGridRow> _allRowItems = new BindableCollection<DeviceGroupGridRow>();
    private readonly IDisposable _rowCountProviderSubscription;
    /// <summary>
    /// int.MaxValue lets every row through when no row count provider is given.
    /// </summary>
    private int _rowCount = int.MaxValue;
    public BindableCollection<DeviceGroupGridRow> RowItems { get; } = new BindableCollection<DeviceGroupGridRow>();
    public ObservableCollection<string> ColumnHeaders { get; }

    protected DeviceGroupGridViewModel(
        IEnumerable<string> columnHeaders,
        Ralrarex.Common.Interfaces.IObservable<int> rowCountProvider = null)
    {
        ColumnHeaders = new ObservableCollection<string>(columnHeaders);
        _allRowItems.CollectionChanged += AllRowItems_CollectionChanged;
        if (rowCountProvider == null)
            return;
        SetRowCount(rowCountProvider.GetCurrent());
        _rowCountProviderSubscription = rowCountProvider.Subscribe(SetRowCount);
    }

    public void AddRow(IEnumerable<IScreen> components)
    {
        // The row enters the full list while still empty, so the CollectionChanged handler copies
        // it into RowItems before its cells are filled.
        var newRow = _allRowItems.AddChained(new DeviceGroupGridRow());
        var componentList = components.ToList();
        newRow.FillRow(componentList);
        foreach (var component in componentList)
            base.AddComponent(component);
    }

    /// <summary>
    /// Overriden to prevent adding own 'DeviceGroupComponents' collection that will be set by 'AddRow' function instead.
    /// </summary>
    public override T AddComponent<T>(T component) =>
        throw new InvalidOperationException("Use AddRow instead of AddComponent");

    public override void Dispose()
    {
        // The handler is detached and the provider subscription ended before RowItems is cleared,
        // so neither can refill it.
        _allRowItems.CollectionChanged -= AllRowItems_CollectionChanged;
        _rowCountProviderSubscription?.Dispose();
        RowItems.Clear();
        base.Dispose();
    }

    private void AllRowItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Rows that are no longer in the full list are dropped from the shown list first.
        var removedItems = RowItems.Except(_allRowItems).ToArray();
        if (removedItems.Length != 0)
            RowItems.RemoveRange(removedItems);
        var firstRowItems = _allRowItems.Take(_rowCount).ToArray();
        // Example: _rowCount 2, full list [A, B, C], RowItems [A]: index 0 is replaced by A, B is
        // appended at index 1, and C stays hidden.
        for (var i = 0; i < firstRowItems.Length; i++)
        {
            var rowItem = firstRowItems[i];
            if (RowItems.Count < i + 1)
                RowItems.Add(rowItem);
            else
            {
                RowItems.RemoveAt(i);
                RowItems.Insert(i, rowItem);
            }
        }
    }

    private void SetRowCount(int count)
    {
        _rowCount = count;
        // Example: RowItems holds 1 row, count becomes 3 and 4 rows are stored: Skip(1).Take(2)
        // appends rows 2 and 3. If the count drops to 0, the last rows are removed.
        if (RowItems.Count == _rowCount)
            return;
        if (RowItems.Count > _rowCount)
            RowItems.RemoveRange(RowItems.TakeLast(RowItems.Count - _rowCount).ToArray());
        else
            RowItems.AddRange(_allRowItems.Skip(RowItems.Count).Take(_rowCount - RowItems.Count));
    }
}
