/*
 * Drives a live line chart for a numeric tile value. The constructor builds a chart area factory
 * and a reset command, then calls Init. If the tile source is observable, Init stores the root
 * source, sets up the boolean signal choices, builds the chart (only on an STA thread) and
 * registers shared unit, scale and offset settings. Each source change is scaled and passed to
 * HandleValue, which updates the scale configuration and raises DataAdded; the chart reads that
 * event through ChartIndicatorDataSourceWrapper. Property-change trackers on the scale and signal
 * configurations are rebuilt whenever the configuration changes and push axis ranges, unit text,
 * auto-scale and the state graph into ChartAreaVm.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;

using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart.Configuration;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart
{
    [Indicator(typeof(double), false)]
    [Indicator(typeof(float), false)]
    [Indicator(typeof(int), false)]
    [Indicator(typeof(uint), false)]
    [Indicator(typeof(short), false)]
    [Indicator(typeof(ushort), false)]
    [Indicator(typeof(long), false)]
    [Indicator(typeof(ulong), false)]
    [Indicator(typeof(INumericReadOnlyIoddParameter), false)]
    [DisplayName("Live chart indicator")]
    public class ChartIndicatorViewModel :
        IndicatorViewModel<object, ChartIndicatorConfigurationViewModel>, IOverTimeDataSource, IHaveSamplingInterval,
        IDisposable, Ralrarex.Visuals.Utils.IHaveBackgroundColor, ILockable
    {
        private const double DefaultYMin = 0;
        private const double DefaultYMax = 1000;
        private const double LowerThresholdForScientificAxisNotation = 0.1;
        private const double UpperThresholdForScientificAxisNotation = 10000;
        /// <summary>
        /// Built once in the constructor from the construction parameters; CreateChart uses it to
        /// make ChartAreaVm.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;
        private PropertyChangedDistributor _boolSignalConfigTracker;
        private IByValuesObjectSelector<NumberFormat> _numberFormatSelector;
        /// <summary>
        /// Root of the content tree; boolean signals for the state graph are searched under it. It
        /// stays null when the tile source is not observable.
        /// </summary>
        private ITileContentSource _rootContentSource;
        private TimeSpan _samplingInterval;
        private PropertyChangedDistributor _scaleConfigTracker;
        private string _valueOutOfRangeText;
        private string _xAxisMaxRangeText;
        private bool _xAxisMaxRangeTextEnabled = true;

        public ChartIndicatorViewModel(IndicatorConstructionParameters parameters)
            : base(parameters)
        {
            var chartFactory = new ChartFactory(parameters.ResourceManager);
            _chartAreaFactory = new ChartAreaFactory(
                chartFactory, parameters.ChartDataStorage, parameters.WindowManager, parameters.LastUsedPathsService);
            // The command can run only while the indicator is unlocked and the scale configuration
            // reports that its auto range can be reset; UpdateResetCommandCanExecute refreshes
            // this after Lock, Unlock and RangeMode changes.
            ResetGrowOnlyRangeCommand = new DelegateCommand(
                _ =>
                {
                    Configuration.ScaleConfiguration.ResetGrowOnlyRange();
                },
                _ => !IsLocked && Configuration.ScaleConfiguration.CanResetAutoRange);
            Init();
        }

        public event EventHandler<SamplingIntervalChangedEventArgs> SamplingIntervalChanged;
        public event DataAddedHandler DataAdded;
        public event EventHandler IsLockedChanged;
        /// <summary>
        /// Stays null when Init returns early or the chart is built off an STA thread, which is why
        /// most update methods check it first.
        /// </summary>
        public ILineOverTimeChartAreaViewModel ChartAreaVm { get; private set; }

        public string ValueOutOfRangeText
        {
            get => _valueOutOfRangeText;

            set => Set(ref _valueOutOfRangeText, value);
        }

        public bool XAxisMaxRangeTextEnabled
        {
            get => _xAxisMaxRangeTextEnabled;

            set => Set(ref _xAxisMaxRangeTextEnabled, value);
        }

        public string XAxisMaxRangeText
        {
            get => _xAxisMaxRangeText;

            set
            {
                // The text is parsed and applied to the chart, and the chart's actual maximum is
                // written back to the configuration. The field then takes that normalized text,
                // not the raw input. The setter raises no change notification itself;
                // UpdateXAxisRange raises it.
                UpdateXAxisRangeInternal(value);
                _xAxisMaxRangeText = Configuration.ScaleConfiguration.XAxisMaxRangeText;
            }
        }

        public DelegateCommand ResetGrowOnlyRangeCommand
        {
            get;
        }

        public Color BackgroundColor
        {
            get => ChartAreaVm.BackgroundColor;

            set => ChartAreaVm.BackgroundColor = value;
        }

        public TimeSpan SamplingInterval
        {
            get => _samplingInterval;

            private set
            {
                // The event fires only on a real change, so assigning the same interval twice
                // notifies once.
                if (_samplingInterval == value)
                {
                    return;
                }

                _samplingInterval = value;
                SamplingIntervalChanged?.Invoke(this, new SamplingIntervalChangedEventArgs(_samplingInterval));
            }
        }

        public bool IsLocked
        {
            get;
            private set;
        }

        public string LockExplanation
        {
            get;
        }

        public void Lock()
        {
            // Locking also disables editing of the x-axis range text and re-evaluates whether the
            // reset command can run.
            IsLocked = true;
            XAxisMaxRangeTextEnabled = false;
            UpdateResetCommandCanExecute();
        }

        public void Unlock()
        {
            IsLocked = false;
            XAxisMaxRangeTextEnabled = true;
            UpdateResetCommandCanExecute();
        }

        public override void Dispose()
        {
            // The chart is disposed first, then both trackers, so configuration changes no longer
            // reach ChartAreaVm.
            ChartAreaVm?.Dispose();
            _boolSignalConfigTracker?.Dispose();
            _scaleConfigTracker?.Dispose();
            base.Dispose();
        }

        protected override void OnSourceValueChanged(bool valueChanged)
        {
            // The content is routed with the configured scale factor and offset: numeric results
            // go to HandleValue and text results go to HandleStringValue.
            ValueHandler.HandleDoubleValueAndGetDisplayString(
                Content, Configuration.ScaleConfiguration.ScaleFactor, Configuration.ScaleConfiguration.Offset,
                handleValue: HandleValue, handleStringValue: HandleStringValue);
        }

        protected override void OnConfigurationChanged()
        {
            base.OnConfigurationChanged();
            // The trackers listen to the current configuration objects, so they are rebuilt each
            // time the configuration is replaced.
            InitializeConfigTrackers();
        }

        private void HandleValue(double value)
        {
            // HandleNewValue runs before the range check, so the bounds read below already reflect
            // anything it changed for this value.
            Configuration.ScaleConfiguration.HandleNewValue(value);

            // With StartValue 0 and EndValue 1000, a value of 1200 sets the out-of-range text and
            // plots NaN instead of the value; a value of 500 clears the text and plots 500. Both
            // bounds count as in range.
            if (value > Configuration.ScaleConfiguration.EndValue || value < Configuration.ScaleConfiguration.StartValue)
            {
                ValueOutOfRangeText = "Value is out of range";
                DataAdded?.Invoke(this, new[] { new OverTimeGraphData(DateTime.Now, double.NaN) });
            }
            else
            {
                ValueOutOfRangeText = string.Empty;
                DataAdded?.Invoke(this, new[] { new OverTimeGraphData(DateTime.Now, value) });
            }
        }

        private void Init()
        {
            // Without an observable source nothing is set up: no chart, no root source and no
            // shared settings.
            if (!(TileContentSource is IObservableContentSource source))
            {
                return;
            }

            _rootContentSource = source.Root;
            InitializeConfiguration(source);
            UpdateResetCommandCanExecute();
            SetNumberFormatStrategy();
            CreateAndConfigureChart();
            UpdateYAxisAutoScaleOnChartVm();

            // Each registration pairs a getter and a setter on the scale configuration, so shared
            // unit text, scale factor and offset read and write the same properties the user
            // edits.
            SharedSettings.Register(
                ShareableSettings.UnitText, () => Configuration.ScaleConfiguration.UnitText,
                value => Configuration.ScaleConfiguration.UnitText = value);
            SharedSettings.Register(
                ShareableSettings.ScaleFactor, () => Configuration.ScaleConfiguration.ScaleFactor,
                value => Configuration.ScaleConfiguration.ScaleFactor = value);
            SharedSettings.Register(
                ShareableSettings.Offset, () => Configuration.ScaleConfiguration.Offset,
                value => Configuration.ScaleConfiguration.Offset = value);
        }

        private void SetNumberFormatStrategy()
        {
            _numberFormatSelector = new WindowByValuesObjectSelector<NumberFormat>(
                LowerThresholdForScientificAxisNotation, UpperThresholdForScientificAxisNotation,
                NumberFormat.Scientific,
                NumberFormat.Scientific);
        }

        private void HandleStringValue(string stringValue)
        {
            ValueOutOfRangeText = stringValue;
            // Text results are shown as the message and plotted as NaN, like out-of-range numbers.
            DataAdded?.Invoke(this, new[] { new OverTimeGraphData(DateTime.Now, double.NaN) });
        }

        private void InitializeConfigTrackers()
        {
            // The old tracker is disposed before the new one is made, so handlers on a replaced
            // configuration stop firing.
            _scaleConfigTracker?.Dispose();
            _scaleConfigTracker = new PropertyChangedDistributor(Configuration.ScaleConfiguration);
            _scaleConfigTracker.Add(nameof(ScaleConfigurationViewModel.RangeMode), UpdateYAxisRange);
            _scaleConfigTracker.Add(nameof(ScaleConfigurationViewModel.StartValue), UpdateYAxisRange);
            _scaleConfigTracker.Add(nameof(ScaleConfigurationViewModel.EndValue), UpdateYAxisRange);
            _scaleConfigTracker.Add(nameof(ScaleConfigurationViewModel.MinAutoRange), UpdateYAxisRange);
            _scaleConfigTracker.Add(nameof(ScaleConfigurationViewModel.MaxAutoRange), UpdateYAxisRange);
            _scaleConfigTracker.Add(nameof(ScaleConfigurationViewModel.XAxisMaxRangeText), UpdateXAxisRange);
            _scaleConfigTracker.Add(nameof(ScaleConfigurationViewModel.UnitText), UpdateUnitText);
            // RangeMode has three handlers: axis range, reset command state and y-axis auto-scale.
            _scaleConfigTracker.Add(nameof(ScaleConfigurationViewModel.RangeMode), UpdateResetCommandCanExecute);
            _scaleConfigTracker.Add(nameof(ScaleConfigurationViewModel.RangeMode), UpdateYAxisAutoScaleOnChartVm);

            _boolSignalConfigTracker?.Dispose();
            _boolSignalConfigTracker = new PropertyChangedDistributor(Configuration.BoolSignalConfiguration);
            // The name and both brush colors rebuild the whole state graph, because AddStateGraph
            // clears and recreates it.
            _boolSignalConfigTracker.Add(nameof(ChartIndicatorBoolSignalConfigurationViewModel.SignalName), AddStateGraph);
            _boolSignalConfigTracker.Add(nameof(ChartIndicatorBoolSignalConfigurationViewModel.FalseStateBrush), AddStateGraph);
            _boolSignalConfigTracker.Add(nameof(ChartIndicatorBoolSignalConfigurationViewModel.TrueStateBrush), AddStateGraph);
        }

        private void UpdateYAxisAutoScaleOnChartVm()
        {
            ChartAreaVm?.Do(
                x => x.AutoScaleYIsActive = Configuration.ScaleConfiguration.RangeMode == RangeMode.GrowAndShrink);
        }

        private void UpdateResetCommandCanExecute()
        {
            ResetGrowOnlyRangeCommand?.RaiseCanExecuteChanged();
        }

        private void InitializeConfiguration(IObservableContentSource source)
        {
            Configuration.BoolSignalConfiguration.InitializeBoolSignals(source.Root);
        }

        private void CreateAndConfigureChart()
        {
            // Off an STA thread the chart is not created and ChartAreaVm stays null; later updates
            // then do nothing.
            if (System.Threading.Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA)
            {
                return;
            }

            CreateChart();
            ConfigureToolbar();
            UpdateAxesRanges();
            AddLineGraph();
            AddStateGraph();
        }

        private void CreateChart()
        {
            // The y-axis starts from the configured StartValue and EndValue, or 0 and DefaultYMax
            // (1000) when there is no scale configuration.
            var chartAxisConfig = new ChartAxisConfig(
                Configuration?.ScaleConfiguration?.UnitText, Unit.None,
                GetYAxisMin(), GetYAxisMax());
            var chartTitle = new ChartTitle(string.Empty);

            ChartAreaVm = _chartAreaFactory
                .CreateLineOverTimeChartAreaViewModel(chartTitle, chartAxisConfig);

            // The resource value must be a boxed double, or the cast throws.
            var fontSize = (double)ResourceManager.GetResource("Connectivity.Dashboard", "FontSizeExtraSmall");
            ChartAreaVm.SetAxisXTickLabelsFontSize(fontSize);
            ChartAreaVm.SetAxisYTickLabelsFontSize(fontSize);
        }

        private void ConfigureToolbar()
        {
            ChartAreaVm.HasToolbarRectangleZoomOption = false;
            ChartAreaVm.HasToolbarAutoScaleOptionAxisY = false;
            ChartAreaVm.HasToolbarGrowOnlyScaleOptionAxisY = false;
        }

        private void AddLineGraph()
        {
            // The wrapper is passed instead of this view model, so the chart subscribes to
            // DataAdded through it; refreshing starts only after the graph exists.
            ChartAreaVm.AddGraph(string.Empty, new ChartIndicatorDataSourceWrapper(this), ValueBrush.Color);
            ChartAreaVm.StartRefreshTrigger();
        }

        private void AddStateGraph()
        {
            if (ChartAreaVm == null)
            {
                return;
            }

            // Clearing comes first, so a missing signal leaves no state graph, and repeated calls
            // replace the graph instead of stacking it.
            ChartAreaVm.ClearStateGraphs();

            var signalSource = FindSignalSource();
            if (signalSource == null)
            {
                return;
            }

            // False is drawn at level 0 and True at level 1, each in the color taken from its
            // configured brush.
            var states = new[]
            {
                new StateOverTimeGraphState("False", GetColorFrom(Configuration.BoolSignalConfiguration.FalseStateBrush), 0),
                new StateOverTimeGraphState("True", GetColorFrom(Configuration.BoolSignalConfiguration.TrueStateBrush), 1)
            };

            var signalDataSource = new GenericOverTimeDataSource<bool>(signalSource.Signal as Signal<bool>);
            ChartAreaVm.AddStateGraph(string.Empty, signalDataSource, states, false);
        }

        private ISignalContentSource FindSignalSource()
        {
            // Takes the first boolean signal under the root whose name equals the configured
            // SignalName; no match, or a match that is not a signal source, gives null.
            return ContentSourceUtils.FindBooleanSignals(_rootContentSource)
                .FirstOrDefault(c => c.Name == Configuration?.BoolSignalConfiguration.SignalName)
                is ISignalContentSource tileSource
                    ? tileSource
                    : null;
        }

        private void UpdateAxesRanges()
        {
            UpdateXAxisRange();
            UpdateYAxisRange();
        }

        private void UpdateXAxisRange()
        {
            UpdateXAxisRangeInternal();
            XAxisMaxRangeText = Configuration?.ScaleConfiguration.XAxisMaxRangeText;
            // Notification is raised here because the XAxisMaxRangeText setter does not raise it
            // itself.
            NotifyOfPropertyChange(() => XAxisMaxRangeText);
        }

        private void UpdateXAxisRangeInternal(string xAxisMaxRangeText = null)
        {
            if (ChartAreaVm == null)
            {
                return;
            }

            // The explicit argument wins, then the configured text, then the default "00:30".
            xAxisMaxRangeText = xAxisMaxRangeText ?? Configuration?.ScaleConfiguration?.XAxisMaxRangeText ?? "00:30";
            // The parsed text is not capped, so the window can be widened as well as narrowed.
            var maxValue = TimeFormatter.StringToSeconds(
                xAxisMaxRangeText, max: double.MaxValue);
            ChartAreaVm.SetAxisXRangeByCode(0, maxValue);
            if (Configuration?.ScaleConfiguration == null)
            {
                return;
            }

            // The chart's actual maximum, not the parsed value, is stored back, so the
            // configuration matches what the chart really shows.
            Configuration.ScaleConfiguration.XAxisMaxRangeText = TimeFormatter.SecondsToString(
                ChartAreaVm.AxisXRanges.ActualMaximum);
        }

        private void UpdateUnitText()
        {
            if (ChartAreaVm == null)
            {
                return;
            }

            ChartAreaVm.AxisYLabel = Configuration?.ScaleConfiguration?.UnitText;
        }

        private void UpdateYAxisRange()
        {
            if (ChartAreaVm == null)
            {
                return;
            }

            var yAxisMin = GetYAxisMin();
            var yAxisMax = GetYAxisMax();

            // An inverted range is ignored and the chart keeps its previous y range and number
            // format.
            if (yAxisMin > yAxisMax)
            {
                return;
            }

            ChartAreaVm.SetAxisYRangeByCode(yAxisMin, yAxisMax);
            // The axis format comes from the selector built in SetNumberFormatStrategy, using the
            // new bounds.
            ChartAreaVm.MainNumberFormatAxisY = GetNumberFormatForRange(yAxisMin, yAxisMax);
        }

        private NumberFormat GetNumberFormatForRange(double yAxisMin, double yAxisMax)
        {
            return _numberFormatSelector.GetObject(yAxisMin, yAxisMax);
        }

        private double GetYAxisMin()
        {
            return Configuration?.ScaleConfiguration?.StartValue ?? 0;
        }

        private double GetYAxisMax()
        {
            return Configuration?.ScaleConfiguration?.EndValue ?? DefaultYMax;
        }

        private static Color GetColorFrom(Brush brush)
        {
            // The brush is turned into text and read back as a color; any result that is not a
            // Color becomes Transparent.
            var convertedBrush = ColorConverter.ConvertFromString(BrushConverter.ConvertToString(brush));
            return convertedBrush is Color color ? color : Colors.Transparent;
        }

        private static readonly BrushConverter BrushConverter = new BrushConverter();
    }
}
