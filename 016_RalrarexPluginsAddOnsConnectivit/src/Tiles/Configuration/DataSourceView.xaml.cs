using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration;

public partial class DataSourceView
{
    public DataSourceView()
    {
        InitializeComponent();

        Loaded += OnLoaded;
    }

    private DataSourceViewModel ViewModel => DataContext as DataSourceViewModel;

    private CollectionViewSource TileContentSources => FindResource("TileContentSources") as CollectionViewSource;

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Swapping the Loaded and Unloaded handlers keeps exactly one of each attached, so a view
        // loaded again after unloading does not subscribe twice.
        Loaded -= OnLoaded;
        Unloaded += OnUnloaded;

        PreviewMouseWheel += OverviewView_PreviewMouseWheel;

        // The CollectionViewSource filter reads the view model but is not re-run by it, so a
        // change to the search text or menu has to trigger a refresh here.
        ViewModel.PropertyChanged += RefreshCollectionViewSource;
    }

    private void RefreshCollectionViewSource(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is "FilterExpression" or "SelectedMenu")
        {
            TileContentSources.View.Refresh();
        }
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        Unloaded -= OnUnloaded;
        Loaded += OnLoaded;

        PreviewMouseWheel -= OverviewView_PreviewMouseWheel;

        ViewModel.PropertyChanged -= RefreshCollectionViewSource;
    }

    private void OverviewView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // The inner ListBox has its own scrolling disabled, so wheel input anywhere in the view is
        // turned into an offset on the outer ScrollViewer; a positive Delta (wheel up) scrolls up.
        PART_ScrollViewer.ScrollToVerticalOffset(PART_ScrollViewer.VerticalOffset - e.Delta);
    }

    private void TileContentSources_OnFilter(object sender, FilterEventArgs e)
    {
        // Filtering needs the view model; a missing DataContext is raised as an error rather than
        // accepting every item.
        var vm = DataContext as DataSourceViewModel ?? throw new ArgumentNullException(nameof(DataContext));
        vm.OnFilter(e);
    }

    /// <summary>
    /// My intent is: this works around the default behavior of a MenuItem that would de-select itself if it was
    /// already selected. In my scenario, I want the source MenuItem to stay selected.
    /// Background: A single MenuItem contains more than one UI control. It's odd to have which controls / control
    /// areas on a MenuItem will be cilcked and hence, it is my MenuItem Template that will request this instead
    /// of the individual controls. To make this work, MenuItems also have to be read-only in the UI (they don't
    /// need to be disabled but clicking them must not change their IsChecked state)
    /// </summary>
    private void SelectedMenuItem_PreventDeselectIfSelectedItemIsClicked(object sender, MouseButtonEventArgs e)
    {
        var menuItemTextBlock = sender as TextBlock ??
                                throw new ArgumentException("sender needs to be of type TextBlock");

        // Handling the press on the already selected menu entry stops the ListBox from acting on
        // the click, so it stays selected.
        e.Handled = menuItemTextBlock.DataContext == ViewModel.SelectedMenu;
    }

    /// <summary>
    /// My intent is: this works around the default behavior of a ListBox that would de-select itself if it was
    /// already selected. In my scenario, I want the source item to stay selected.
    /// Background: A single ListBoxItem contains more than one UI control. It's odd to have which controls / control
    /// areas on a ListBoxItem will be cilcked and hence, it is my ListBoxItem Template that will request this instead
    /// of the individual controls. To make this work, ListBoxItems also have to be read-only in the UI (they don't
    /// need to be disabled but clicking them must not change their IsSelected state)
    /// </summary>
    private void SelectedSourceItem_PreventDeselectIfSelectedItemIsClicked(object sender, MouseButtonEventArgs e)
    {
        var listBoxItem = sender as ListBoxItem ?? throw new ArgumentException("sender needs to be of type ListBoxItem");
        // Same rule for source items: a click on the selected item is swallowed.
        e.Handled = listBoxItem.IsSelected;
    }
}
