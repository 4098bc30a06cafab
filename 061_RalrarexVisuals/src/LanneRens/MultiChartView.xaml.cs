/*
 * Hosts a MultiChartViewModel's chart control inside PartChartGrid, keeping the grid in step with
 * the data context and the view's load state. Each step is written to a debug log tagged with a
 * per-instance number. The data-context handler caches the view model and rebuilds the grid only
 * while loaded. OnLoaded and OnUnloaded swap each other's subscriptions, so repeated load cycles
 * never stack handlers. While loaded, mouse-wheel input over the view is redirected to the nearest
 * enclosing ScrollViewer.
 */
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Common.Logging;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.Utils;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ralrarex.Visuals.LanneRens;

/// <summary>
/// Interaction logic for MultiChartView.xaml
/// </summary>
public partial class MultiChartView
{
  private static readonly Common.Logging.ILogger Logger = Common.Logging.Logger<ChartArea.Charts.ChartView>.Create();
  private static int _instanceIdCounter;
  private readonly int _instanceId;
  private MultiChartViewModel? _vm;
  // -----------------------------------------------------------
  public MultiChartView()
  {
    // Numbers start at 0 and rise with each construction; the log format pads them to two digits,
    // so instance 3 is logged as "03".
    _instanceId = _instanceIdCounter ++;
    InitializeComponent();
    Logger.Debug($"{_instanceId:00}\tctor");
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
      LogDataContextChanged();
      return;
    }
    // A non-null context that is not a MultiChartViewModel throws instead of being silently
    // ignored.
    _vm = DataContext as MultiChartViewModel
        ?? throw new InvalidDataContextException(nameof(ChartViewModelBase));
    LogDataContextChanged();

    if (IsLoaded)
    {
      PartChartGrid.Children.Clear();
      AddLiveChartToChartGrid();
    }
  }
  // -----------------------------------------------------------
  private void LogDataContextChanged()
  {
    Logger.Debug($"{_instanceId:00}\t{(nameof(ChartView_DataContextChanged))}\t{(_vm)?.GetType().Name}\n"
        + $"New DataContext is {_vm}");
  }

  private void AddLiveChartToChartGrid()
  {
    if (_vm?.Lc is not null && !PartChartGrid.Children.Contains(_vm.Lc))
    {
      Logger.Debug($"{_instanceId:00}\tAdd VM to PART_ChartGrid");

      PartChartGrid.Children.Add(_vm.Lc);
    }
  }

  private void OnLoaded(object sender, RoutedEventArgs e)
  {
    Loaded -= OnLoaded;
    Unloaded += OnUnloaded;
    // Each handler is removed before it is added, so it stays attached exactly once, even though
    // the constructor already attached the data-context handler.
    DataContextChanged -= ChartView_DataContextChanged;
    PreviewMouseWheel -= ChartView_PreviewMouseWheel;
    DataContextChanged += ChartView_DataContextChanged;
    PreviewMouseWheel += ChartView_PreviewMouseWheel;
    // The context may have changed while unloaded, when no handler was attached.
    _vm = DataContext as MultiChartViewModel;
    AddLiveChartToChartGrid();
    Logger.Debug($"{_instanceId:00}\t{(nameof(OnLoaded))}\t{(_vm)?.GetType().Name}");
  }

  private void OnUnloaded(object sender, RoutedEventArgs e)
  {
    Unloaded -= OnUnloaded;
    Loaded += OnLoaded;
    DataContextChanged -= ChartView_DataContextChanged;
    PreviewMouseWheel -= ChartView_PreviewMouseWheel;
    // Emptying the grid on unload lets the chart control be placed in the grid again on the next
    // load.
    PartChartGrid.Children.Clear();

    Logger.Debug($"{_instanceId:00}\t{(nameof(OnUnloaded))}\t{(_vm)?.GetType().Name}");
  }

  private void ChartView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
  {
    if (UIHelper.FindParentByType<ScrollViewer>(this) is ScrollViewer scrollViewer)
    {
      // Delta is positive when the wheel turns away from the user, so the view scrolls up: an
      // offset of 300 with a delta of 120 becomes 180.
      scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
    }
    // The event is marked handled even when no ScrollViewer is found, so the chart itself never
    // receives wheel input.
    e.Handled = true;
  }

}
