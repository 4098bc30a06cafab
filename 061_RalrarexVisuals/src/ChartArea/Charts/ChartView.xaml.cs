using System;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.Utils;
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Common.Logging;

namespace Ralrarex.Visuals.ChartArea.Charts
{
    /// <summary>
    /// Interaction logic for ChartView.xaml
    /// </summary>
    public partial class ChartView
    {
        private static readonly ILogger Logger = Logger<ChartView>.Create();

        /// <summary>
        /// Incremented without locking, which is enough since views are created on the UI thread;
        /// the id only tags log lines.
        /// </summary>
        private static int _instanceIdCounter = 0;
        private readonly int _instanceId;
        private ChartViewModelBase _vm;

        public ChartView()
        {
            _instanceId = _instanceIdCounter++;
            InitializeComponent();

            Logger.Debug($"{_instanceId:00}\tctor");

            DataContextChanged += ChartView_DataContextChanged;

            // Event trigger Loaded will not work, because DataContext is not set at the time the user control is loaded
            Loaded += OnLoaded;
        }

        private void ChartView_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (DataContext == null)
            {
                _vm = null;
                LogDataContextChanged();
                return;
            }

            // Any DataContext that is not a ChartViewModelBase throws, so this view cannot be
            // bound to another view model type.
            _vm = DataContext as ChartViewModelBase
                  ?? throw new InvalidDataContextException("ChartViewModelBase");

            LogDataContextChanged();

            // if user control is already loaded, we need to add viewModel's LanneRen manually
            if (IsLoaded)
            {
                // The old view model's chart is removed first so that only one chart is ever in
                // the grid.
                PART_ChartGrid.Children.Clear();
                AddLiveChartToChartGrid();
            }
        }

        private void LogDataContextChanged()
        {
            Logger.Debug($"{_instanceId:00}\t" +
                $"ChartView_DataContextChanged\t{_vm?.GetType().Name}\n" +
                $"New DataContext is {_vm}");
        }

        private void AddLiveChartToChartGrid()
        {
            // A WPF element can have only one parent, so the chart is added only if it is not
            // already a child.
            if (_vm?.Lc != null && !PART_ChartGrid.Children.Contains(_vm.Lc))
            {
                Logger.Debug($"{_instanceId:00}\tAdd VM to PART_ChartGrid");
                PART_ChartGrid.Children.Add(_vm.Lc);
            }
        }

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Loaded and Unloaded alternate, and each handler subscribes the other, so every load
            // or unload cycle attaches handlers exactly once.
            Loaded -= OnLoaded; // currently we only need this event, when the user control gets activated
            Unloaded += OnUnloaded;
            // Removing the handler before adding it keeps a repeated load from subscribing it
            // twice.
            DataContextChanged -= ChartView_DataContextChanged;
            DataContextChanged += ChartView_DataContextChanged;

            PreviewMouseWheel += ChartView_PreviewMouseWheel;

            // DataContext may have changed while unloaded, when the handler was detached.
            if (!ReferenceEquals(_vm, DataContext))
            {
                ChartView_DataContextChanged(this, default(System.Windows.DependencyPropertyChangedEventArgs));
            }

            AddLiveChartToChartGrid();

            Logger.Debug($"{_instanceId:00}\tOnLoaded\t{_vm?.GetType().Name}");
        }

        private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            Unloaded -= OnUnloaded;
            // DataContextChanged is detached while unloaded, and OnLoaded subscribes it again.
            Loaded += OnLoaded; // activate Loaded event again, when the user control gets unloaded
            DataContextChanged -= ChartView_DataContextChanged;
            PreviewMouseWheel -= ChartView_PreviewMouseWheel;

            // Detaches the chart so that another view can host it after this one is unloaded.
            PART_ChartGrid.Children.Clear();

            Logger.Debug($"{_instanceId:00}\tOnUnloaded\t{_vm?.GetType().Name}");
        }

        /// <summary>
        /// The wheel is always marked handled, so the chart never zooms on the wheel. The nearest
        /// parent ScrollViewer scrolls instead, by the wheel delta in pixels.
        /// </summary>
        private void ChartView_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            var scrollviewer = UIHelper.FindParentByType<System.Windows.Controls.ScrollViewer>(this);
            scrollviewer?.ScrollToVerticalOffset(scrollviewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }
    }
}
