/*
 * A WPF DataGrid that copies its column widths onto other registered grids and undoes any row
 * selection. When a column's ActualWidth changes, the grid finds that column's position in its own
 * Columns and sets the column at the same position in each depending grid to that width. Loaded
 * reattaches the event handlers and the per-column width listeners, and Unloaded detaches them.
 * Mouse-wheel input scrolls the nearest enclosing ScrollViewer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.Controls
{
    public partial class StandardDataGrid : DataGrid
    {
        /// <summary>
        /// Grids whose columns follow this grid's widths by position. Collection allows duplicates,
        /// so a grid added twice is updated twice, and Remove takes out only its first occurrence.
        /// </summary>
        private readonly Collection<StandardDataGrid> _dependingGrids = new Collection<StandardDataGrid>();

        public StandardDataGrid()
        {
            InitializeComponent();

            SelectionChanged += OnSelectionChangedEventHandler;
            Loaded += StandardDataGrid_Loaded;
            Unloaded += StandardDataGrid_Unloaded;
            Columns.CollectionChanged += Columns_CollectionChanged;
            PreviewMouseWheel += StandardDataGrid_PreviewMouseWheel;
        }

        /// <summary>
        /// Detaches handlers, including the per-column width callbacks, so a grid removed from
        /// view stops reacting; Loaded attaches them again.
        /// </summary>
        private void StandardDataGrid_Unloaded(object? sender, RoutedEventArgs e)
        {
            Unloaded -= StandardDataGrid_Unloaded;
            PreviewMouseWheel -= StandardDataGrid_PreviewMouseWheel;
            SelectionChanged -= OnSelectionChangedEventHandler;
            Columns.CollectionChanged -= Columns_CollectionChanged;
            // The ActualWidth descriptor lets a change callback be attached to each column
            // instance, because DataGridColumn raises no width event of its own.
            PropertyDescriptor pd = DependencyPropertyDescriptor.FromProperty(DataGridColumn.ActualWidthProperty, typeof(DataGridColumn));
            foreach (DataGridColumn c in Columns) {
                pd.RemoveValueChanged(c, ColumnWidthPropertyChanged);
            }
        }

        private void StandardDataGrid_Loaded(object? sender, RoutedEventArgs e)
        {
            // Each remove-then-add pair leaves exactly one subscription, whether the constructor's
            // or an earlier Loaded's subscription is still attached or was removed by Unloaded.
            Unloaded -= StandardDataGrid_Unloaded;
            Unloaded += StandardDataGrid_Unloaded;
            PreviewMouseWheel -= StandardDataGrid_PreviewMouseWheel;
            PreviewMouseWheel += StandardDataGrid_PreviewMouseWheel;
            SelectionChanged -= OnSelectionChangedEventHandler;
            SelectionChanged += OnSelectionChangedEventHandler;
            Columns.CollectionChanged -= Columns_CollectionChanged;
            Columns.CollectionChanged += Columns_CollectionChanged;
            PropertyDescriptor pd = DependencyPropertyDescriptor.FromProperty(DataGridColumn.ActualWidthProperty, typeof(DataGridColumn));
            foreach (DataGridColumn c in Columns) {
                pd.RemoveValueChanged(c, ColumnWidthPropertyChanged);
                pd.AddValueChanged(c, ColumnWidthPropertyChanged);
            }
        }

        public void AddDependingDataGrid(StandardDataGrid dg)
        {
            _dependingGrids.Add(dg);

            // A newly registered grid is brought in line at once, with each current column width
            // copied to the same index, instead of waiting for the next resize.
            foreach (DataGridColumn c in Columns) {
                UpdateDependingGridColumn(c, dg);
            }
        }

        public void RemoveDependingDataGrid(StandardDataGrid dg)
        {
            _dependingGrids.Remove(dg);
        }

        public void RemoveDependingDataGrids()
        {
            _dependingGrids.Clear();
        }

        /// <summary>
        /// The grid shows rows and is not a list to pick from: a selection is undone at once, so no
        /// row stays highlighted.
        /// </summary>
        private void OnSelectionChangedEventHandler(object? sender, SelectionChangedEventArgs e)
        {
            // UnselectAll raises SelectionChanged again, but the selection is then empty, so this
            // check ends the repeat.
            if (SelectedItems.Count > 0) {
                UnselectAll();
            }
        }

        private void StandardDataGrid_PreviewMouseWheel(object? sender, MouseWheelEventArgs e)
        {
            // If UIHelper finds no ScrollViewer, the null-conditional call does nothing. For
            // example, a Delta of 120 lowers the offset by 120, moving the view toward the top.
            // The event is not marked handled.
            ScrollViewer? scroll = UIHelper.FindParentByType<ScrollViewer>(this);
            scroll?.ScrollToVerticalOffset(scroll.VerticalOffset - e.Delta);
        }

        private void Columns_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs? e)
        {
            if (e?.OldItems != null) {
                PropertyDescriptor oldPd = DependencyPropertyDescriptor.FromProperty(DataGridColumn.ActualWidthProperty, typeof(DataGridColumn));
                foreach (var item in e.OldItems) {
                    if (item is DataGridColumn oldColumn) {
                        oldPd.RemoveValueChanged(oldColumn, ColumnWidthPropertyChanged);
                    }
                }
            }

            // Removed columns only lose their width callback; additions are linked below.
            if (e?.NewItems == null) { return; }

            PropertyDescriptor pd = DependencyPropertyDescriptor.FromProperty(DataGridColumn.ActualWidthProperty, typeof(DataGridColumn));

            // Each new column pushes its current width to the depending grids and gets a width
            // listener, so later resizes also reach them.
            foreach (var item in e.NewItems) {
                DataGridColumn? dgc = item as DataGridColumn;
                UpdateDependingGridColumns(dgc);
                pd.AddValueChanged(dgc!, ColumnWidthPropertyChanged);
            }
        }

        private void ColumnWidthPropertyChanged(object? sender, EventArgs e)
        {
            if (!_dependingGrids.Any()) { return; } // avoid error event handler null reference in non performance view

            UpdateDependingGridColumns(sender as DataGridColumn);
        }

        private void UpdateDependingGridColumn(DataGridColumn? column, int columnIndex, StandardDataGrid? dependingGrid)
        {
            if (column == null || dependingGrid == null) {
                return;
            }

            // An index beyond the depending grid's column count is ignored, so extra columns in
            // this grid are not mirrored. Widths that DoubleEx.IsNumber rejects are not copied.
            // For example, an ActualWidth of 80 at index 2 sets the depending grid's third column
            // Width to 80.
            if (columnIndex < dependingGrid.Columns.Count && DoubleEx.IsNumber(column.ActualWidth)) {
                dependingGrid.Columns[columnIndex].Width = column.ActualWidth;
            }
        }

        private void UpdateDependingGridColumn(DataGridColumn? column, StandardDataGrid? dependingGrid)
        {
            if (column == null || dependingGrid == null) {
                return;
            }

            // The position is found by reference comparison. If the column is not in Columns, the
            // index ends equal to Columns.Count.
            int actualColumnIndex = 0;
            foreach (DataGridColumn c in Columns) {
                if (c == column) {
                    break;
                }
                else {
                    actualColumnIndex++;
                }
            }

            UpdateDependingGridColumn(column, actualColumnIndex, dependingGrid);
        }

        private void UpdateDependingGridColumns(DataGridColumn? column)
        {
            if (column == null) {
                return;
            }

            int actualColumnIndex = 0;
            foreach (DataGridColumn c in Columns) {
                if (c == column) {
                    break;
                } else {
                    actualColumnIndex++;
                }
            }

            // Every registered grid gets the same width at the same index.
            foreach (StandardDataGrid dependingGrid in _dependingGrids) {
                UpdateDependingGridColumn(column, actualColumnIndex, dependingGrid);
            }
        }
    }
}
