/*
 * Hosts the data context's chart control inside PartChartGrid and keeps the grid in step with both
 * the data context and the view's load state. The data-context handler caches the context as
 * IHaveLanneRen and rebuilds the grid only while loaded. OnLoaded and OnUnloaded swap each other's
 * subscriptions, so the view can be loaded and unloaded repeatedly, emptying the grid on unload
 * and re-adding the chart on load.
 */
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Visuals.ChartArea.Charts;

using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.LanneRens;

/// <summary>
/// Interaction logic for HorizontalHistogramChartView.xaml
/// </summary>
public partial class HorizontalHistogramChartView
{
  /// <summary>
  ///  LanneRen
  /// </summary>
  private IHaveLanneRen? _vm;
  // -----------------------------------------------------------
  public HorizontalHistogramChartView()
  {
    InitializeComponent();
    DataContextChanged += ChartView_DataContextChanged;
    Loaded += OnLoaded;
  }
  // -----------------------------------------------------------
  private void ChartView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
  {
    if (DataContext is null)
    {
      // occurs before closing the view, otherwise BaseVM cannot be resolved
      _vm = null;
      return;
    }
    // A non-null context that does not implement IHaveLanneRen throws instead of being silently
    // ignored.
    _vm = DataContext as IHaveLanneRen
        ?? throw new InvalidDataContextException(nameof(ChartViewModelBase));
    if (IsLoaded)
    {
      PartChartGrid.Children.Clear();
      AddLiveChartToChartGrid();
    }
  }
  // -----------------------------------------------------------
  private void AddLiveChartToChartGrid()
  {
    // The Contains check keeps the same chart control from being added to the grid a second time.
    if (_vm?.Lc is not null && !PartChartGrid.Children.Contains(_vm.Lc))
    {
      PartChartGrid.Children.Add(_vm.Lc);
    }
  }

  private void OnLoaded(object sender, RoutedEventArgs e)
  {
    Loaded -= OnLoaded;
    Unloaded += OnUnloaded;
    // Removing before adding leaves exactly one subscription, since the constructor already
    // attached this handler.
    DataContextChanged -= ChartView_DataContextChanged;
    DataContextChanged += ChartView_DataContextChanged;
    _vm = DataContext as IHaveLanneRen;
    AddLiveChartToChartGrid();
  }

  private void OnUnloaded(object sender, RoutedEventArgs e)
  {
    Unloaded -= OnUnloaded;
    Loaded += OnLoaded;
    DataContextChanged -= ChartView_DataContextChanged;
    // Context changes while unloaded are not handled, which is why OnLoaded reads DataContext
    // again.
    PartChartGrid.Children.Clear();
  }
}
