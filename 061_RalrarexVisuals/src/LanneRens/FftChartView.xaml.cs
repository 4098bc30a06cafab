/*
 * Hosts a chart element supplied by the view model in a grid, replacing it when the data context
 * changes while the control is loaded. Loaded and Unloaded subscribe each other in turn, so the
 * data context and mouse wheel handlers are attached only while the control is loaded, and the
 * grid is emptied on unload. Mouse wheel input scrolls the nearest parent ScrollViewer instead of
 * the chart. A non-null data context that is not IHaveLanneRen throws InvalidDataContextException.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Common.Logging;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.LanneRens;

public partial class FftChartView : UserControl
{
    private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<Ralrarex.Visuals.ChartArea.Charts.ChartView>.Create();

    /// <summary>
    /// Shared by all instances, and each constructor takes the next value, giving ids 0, 1, 2 and
    /// so on that only tag log lines.
    /// </summary>
    private static int _instanceIdCounter;
    private readonly int _instanceId;
    private IHaveLanneRen? _vm;

    public FftChartView()
    {
        _instanceId = _instanceIdCounter++;
        InitializeComponent();
        Logger.Debug($"{_instanceId:00}\tctor");

        // The chart is updated on DataContextChanged, as the chart is provided by the
        // relevant view model.
        DataContextChanged += ChartView_DataContextChanged;

        // Capture the Loaded event to more correctly add/remove the chart.
        Loaded += OnLoaded;
    }

    private void ChartView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (DataContext == null)
        {
            _vm = null;
            LogDataContextChanged();

            return;
        }

        _vm = DataContext as IHaveLanneRen ?? throw new InvalidDataContextException("ChartViewModelBase");
        LogDataContextChanged();

        // Before the first Loaded, OnLoaded fills the grid instead, so only a loaded control swaps
        // charts here.
        if (IsLoaded)
        {
            PartChartGrid.Children.Clear();

            AddLiveChartToChartGrid();
        }
    }

    private void LogDataContextChanged()
    {
        Logger.Debug($"{_instanceId:00}\tChartView_DataContextChanged\t{_vm?.GetType().Name}\nNew DataContext is {_vm}");
    }

    private void AddLiveChartToChartGrid()
    {
        if (_vm?.Lc is not null)
        {
            // Skips the add when the element is already a child, so repeated calls leave one copy.
            if (!PartChartGrid.Children.Contains(_vm.Lc))
            {
                Logger.Debug($"{_instanceId:00}\tAdd VM to PART_ChartGrid");
                PartChartGrid.Children.Add(_vm.Lc);
            }
        }
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        Loaded -= OnLoaded;
        Unloaded += OnUnloaded;

        // Removing each handler before adding it keeps one subscription, even though the
        // constructor already attached DataContextChanged.
        DataContextChanged -= ChartView_DataContextChanged;
        PreviewMouseWheel -= ChartView_PreviewMouseWheel;

        DataContextChanged += ChartView_DataContextChanged;
        PreviewMouseWheel += ChartView_PreviewMouseWheel;

        _vm = DataContext == null ? null : DataContext as IHaveLanneRen ?? throw new InvalidDataContextException("ChartViewModelBase");
        AddLiveChartToChartGrid();

        Logger.Debug($"{_instanceId:00}\tOnLoaded\t{_vm?.GetType().Name}");
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        Unloaded -= OnUnloaded;
        Loaded += OnLoaded;

        DataContextChanged -= ChartView_DataContextChanged;
        PreviewMouseWheel -= ChartView_PreviewMouseWheel;
        // The chart and handlers come back on the next Loaded.
        PartChartGrid.Children.Clear();

        Logger.Debug($"{_instanceId:00}\tOnUnloaded\t{_vm?.GetType().Name}");
    }

    private void ChartView_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
    {
        var sv = this.FindParentByType<ScrollViewer>();
        // Delta is positive when wheeling up, so an offset of 300 with a Delta of 120 becomes 180.
        sv?.ScrollToVerticalOffset(sv.VerticalOffset - e.Delta);
        // The event is marked handled even with no ScrollViewer, so the wheel input never reaches
        // child elements such as the chart.
        e.Handled = true;
    }
}
