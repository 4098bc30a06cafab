/*
 * Shows a grid view model as one shared column header above one data grid per row collection, each
 * optionally wrapped in an expander. When first loaded, the control takes its DataContext as the
 * view model and subscribes to GridUpdated. It raises that event once after its children load.
 * Each raise makes BuildRowCollections discard all controls and rebuild the header columns,
 * containers, data grids and rows from the view model. Unloading removes the header's grid links
 * and the subscription.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Controls;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.UserControls.Views;

public partial class GridView
{
    public static readonly DependencyProperty HasExpandersProperty = DependencyProperty.Register(
        nameof(HasExpanders), typeof(bool), typeof(GridView), new PropertyMetadata(true));

    public static readonly DependencyProperty HideHeaderIfEmptyProperty = DependencyProperty.Register(
        nameof(HideHeaderIfEmpty), typeof(bool), typeof(GridView), new PropertyMetadata(true));

    /// <summary>
    /// The same left offset is applied to the header and to each data grid so that their columns
    /// line up.
    /// </summary>
    private readonly double _leftGridMargin = 26;
    private GridViewModelViewModel _viewModel;

    public GridView()
    {
        Loaded += GridView_Loaded;
        Unloaded += GridView_Unloaded;

        InitializeComponent();
    }

    public bool HasExpanders
    {
        get => (bool)GetValue(HasExpandersProperty);
        set => SetValue(HasExpandersProperty, value);
    }

    public bool HideHeaderIfEmpty
    {
        get => (bool)GetValue(HideHeaderIfEmptyProperty);
        set => SetValue(HideHeaderIfEmptyProperty, value);
    }

    private void GridView_Loaded(object sender, RoutedEventArgs e)
    {
        // The handler removes itself, so setup runs only on the first load.
        Loaded -= GridView_Loaded;

        _viewModel = DataContext as GridViewModelViewModel;

        if (_viewModel is null)
        {
            return;
        }

        _viewModel.GridUpdated += BuildRowCollections;
        // The first build is put off until the children are loaded, because it fills named parts
        // such as PART_ColumnHeader.
        UIHelper.OnChildrenLoadedAction(this, () => 
        {
            _viewModel.RaiseGridUpdated();
        });
    }

    private void Clear()
    {
        // Grid links are removed from the header before its columns and the containers are
        // discarded.
        PART_ColumnHeader.RemoveDependingDataGrids();
        PART_ColumnHeader.Columns.Clear();
        PART_RowCollectionItemsControl.Items.Clear();
    }

    private void BuildColumns()
    {
        PART_ColumnHeader.Margin = new Thickness(_leftGridMargin, 0, 0, 0);

        foreach (GridViewColumnViewModel columnViewModel in _viewModel.Columns)
        {
            DataGridTemplateColumn column = new()
            {
                Header = columnViewModel.Content,
                Width = columnViewModel.Width,
                MinWidth = columnViewModel.MinWidth,
            };

            // With a template key, the header object becomes the column view model itself, so the
            // template can bind to any of its properties.
            if (columnViewModel.HeaderDataTemplateKey is not null)
            {
                column.HeaderTemplate = TryFindResource(columnViewModel.HeaderDataTemplateKey) as DataTemplate;
                column.Header = columnViewModel;
            }

            PART_ColumnHeader.Columns.Add(column);
        }
    }

    /// <summary>
    /// Each call rebuilds everything from scratch, so repeated updates never append to earlier
    /// content.
    /// </summary>
    private void BuildRowCollections(object sender, System.EventArgs args)
    {
        if (_viewModel is null)
        {
            return;
        }

        Clear();
        BuildColumns();

        var rowCollections = _viewModel.GetReadableRows();
        foreach (GridViewRowCollectionViewModel rowCollection in rowCollections)
        {
            FrameworkElement container = null;
            if (HasExpanders)
            {
                container = new Expander();
                // OneTime binding: a later change to the collection's Header does not update the
                // expander.
                container.Bind(HeaderedContentControl.HeaderProperty, rowCollection, nameof(rowCollection.Header), System.Windows.Data.BindingMode.OneTime);
                container.Style = FindResource("GridView_ExpanderStyle") as Style;
            }
            else
            {
                container = new Grid();
            }

            // The container is added before the separator, so the separator appears below its own
            // collection.
            PART_RowCollectionItemsControl.Items.Add(container);

            if (rowCollection.HasSeparator)
            {
                Separator separator = new();
                separator.Height = 16;
                separator.BorderBrush = Brushes.Transparent;
                separator.Background = Brushes.Transparent;

                PART_RowCollectionItemsControl.Items.Add(separator);
            }

            StandardDataGrid dataGrid = new StandardDataGrid();
            dataGrid.Margin = new Thickness(_leftGridMargin, 2, 0, 2);
            dataGrid.RowDetailsVisibilityMode = DataGridRowDetailsVisibilityMode.Visible;
            // Row headers and column headers are hidden in each data grid, because the shared
            // PART_ColumnHeader shows the headers.
            dataGrid.HeadersVisibility = DataGridHeadersVisibility.None;
            dataGrid.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            dataGrid.Style = FindResource("GridView_Style") as Style;
            dataGrid.CellStyle = FindResource("GridView_CellStyle") as Style;
            if (container is Expander expander)
            {
                expander.Content = dataGrid;
            }
            else if (container is Grid grid)
            {
                grid.Children.Add(dataGrid);
            }

            foreach (GridViewColumnViewModel column in _viewModel.Columns)
            {
                // Data grid columns copy only the width; each one gets a selector holding this
                // view, so cell templates are found in this control's resources.
                dataGrid.Columns.Add(new DataGridTemplateColumn
                {
                    Width = column.Width,
                    CellTemplateSelector = new GridViewCellTemplateSelectorViewModel(this),
                });
            }

            foreach (GridViewRowViewModel row in rowCollection.Rows.SaveIterate())
            {
                dataGrid.Items.Add(row);
            }

            // The handler is detached while layout runs, so a GridUpdated raised during
            // UpdateLayout cannot start a nested rebuild that would clear controls this loop is
            // still filling.
            _viewModel.GridUpdated -= BuildRowCollections;
            dataGrid.UpdateLayout();
            _viewModel.GridUpdated += BuildRowCollections;

            // Links the grid to the shared header; Clear and Unloaded remove these links.
            PART_ColumnHeader.AddDependingDataGrid(dataGrid);
        }

        // With no row collections and HideHeaderIfEmpty false, the header keeps whatever
        // visibility it already had.
        if (rowCollections.Any())
        {
            PART_ColumnHeader.Visibility = Visibility.Visible;
        }
        else if (HideHeaderIfEmpty)
        {
            PART_ColumnHeader.Visibility = Visibility.Collapsed;
        }
    }

    private void GridView_Unloaded(object sender, RoutedEventArgs e)
    {
        PART_ColumnHeader.RemoveDependingDataGrids();

        // Both handlers stay removed, and Loaded was already removed on first load, so a later
        // reload does not subscribe again.
        Unloaded -= GridView_Unloaded;
        if (_viewModel is not null)
        {
            _viewModel.GridUpdated -= BuildRowCollections;
        }
    }
}
