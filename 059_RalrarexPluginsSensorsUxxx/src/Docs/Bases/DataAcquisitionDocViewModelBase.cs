/*
 * Builds a device's data-acquisition document as a set of over-time charts: distance, level, and
 * switch counters for SSC 1, SSC 2 and SSC 4. The MDC source parameter and the SSC 4 source
 * selection parameter decide which charts exist. InitializeDeviceDocComponents reads both
 * parameters and creates the charts, and the graph, state-graph and slider steps then fill
 * whichever charts were created. The chart fields are the shared state, with null meaning "not
 * created". On activation and on every change of either parameter, the wanted chart set is
 * compared with the created one, and any mismatch rebuilds everything under a lock.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases
{
    /// <summary>
    /// Derived types choose monitoring or parametrization through IsMonitoringDoc; everything else
    /// about chart selection is decided here from device parameters.
    /// </summary>
    public abstract class DataAcquisitionDocViewModelBase : DeviceDocBaseViewModel<UxxxDeviceModelBase>
    {
        /// <summary>
        /// Lower and upper value range given to every switch-counter bar chart when it is created.
        /// </summary>
        private const double SscCountMinRangeValue = 1;
        private const double SscCountMaxRangeValue = 2147483;
        /// <summary>
        /// Not assigned in this class; while false, the document associates with parametrization
        /// tabs instead of monitoring tabs.
        /// </summary>
        protected bool IsMonitoringDoc;

        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Both source parameters are fetched in InitializeEssentialParameters; until then they are
        /// null, and every ShouldBeActive property below dereferences them.
        /// </summary>
        private IMdcSourceParameter _mdcSourceParameter;
        private ISsc4SourceSelectionParameter _ssc4SourceSelectionParameter;

        /// <summary>
        /// A null chart field means the chart is not created; the IsActive properties below test
        /// exactly this.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _distanceChart;
        private ILineOverTimeChartAreaViewModel _levelChart;

        /// <summary>
        /// Serializes UpdateActiveCharts, so a rebuild from activation and one from a parameter
        /// change cannot interleave their dispose and create steps.
        /// </summary>
        private readonly object _chartInstancesLock = new object();
        private IBarOverTimeChartAreaViewModel _ssc1SwitchCountChart;
        private IBarOverTimeChartAreaViewModel _ssc2SwitchCountChart;
        private IBarOverTimeChartAreaViewModel _ssc4SwitchCountChart;

        protected DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.DataAcquisition;

        /// <summary>
        /// Operator precedence makes this three alternatives: MDC selects distance, or an SSC 1
        /// chart exists without an SSC 4 chart and the device has a distance parameter, or the same
        /// for SSC 2. It reads the current chart fields rather than the ShouldBeActive values, so
        /// the counter charts must be created before this is evaluated.
        /// </summary>
        private bool DistanceChartShouldBeActive =>
            _mdcSourceParameter.IsDistanceActive() ||
            Ssc1SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive &&
            DeviceModel.HasParameter<DistanceParameter>() ||
            Ssc2SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive && DeviceModel.HasParameter<DistanceParameter>();

        /// <summary>
        /// Same shape as the distance rule, keyed on the level parameter; both can be true at once.
        /// </summary>
        private bool LevelChartShouldBeActive =>
            _mdcSourceParameter.IsLevelActive() ||
            Ssc1SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive && DeviceModel.HasParameter<LevelParameter>() ||
            Ssc2SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive && DeviceModel.HasParameter<LevelParameter>();

        /// <summary>
        /// Active when MDC selects SSC 1, or when an SSC 4 chart already exists and SSC 4 takes its
        /// input from the SSC 1 counter; this is why the SSC 4 chart is created first.
        /// </summary>
        private bool Ssc1SwitchCountChartShouldBeActive =>
            _mdcSourceParameter.IsSsc1Active() || Ssc4SwitchCountChartIsActive && _ssc4SourceSelectionParameter.IsSsc1SwitchCounterActive();

        private bool Ssc2SwitchCountChartShouldBeActive =>
            _mdcSourceParameter.IsSsc2Active() || Ssc4SwitchCountChartIsActive && _ssc4SourceSelectionParameter.IsSsc2SwitchCounterActive();

        /// <summary>
        /// The SSC 4 chart depends only on MDC, so it is the root of the dependency order.
        /// </summary>
        private bool Ssc4SwitchCountChartShouldBeActive =>
            _mdcSourceParameter.IsSsc4Active();

        /// <summary>
        /// A created chart still counts as inactive if the device lacks the matching parameter,
        /// which lets the mismatch checks request a rebuild.
        /// </summary>
        private bool LevelChartIsActive => _levelChart != null && DeviceModel.HasParameter<LevelParameter>();
        private bool DistanceChartIsActive => _distanceChart != null && DeviceModel.HasParameter<DistanceParameter>();

        private bool Ssc1SwitchCountChartIsActive => _ssc1SwitchCountChart != null;
        private bool Ssc2SwitchCountChartIsActive => _ssc2SwitchCountChart != null;
        private bool Ssc4SwitchCountChartIsActive => _ssc4SwitchCountChart != null;

        // if the shown value in the navigator should contain something, it must be static else the output position changes!
        public override int SortingIndex => 0;

        /// <summary>
        /// Picks the tabbed document type this document belongs to from the IsMonitoringDoc flag
        /// alone.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc
                ? item is MonitoringTabbedDocViewModel
                : item is ParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// Rebuilds first only when the created charts differ from the wanted ones, so a plain
        /// re-activation keeps existing charts.
        /// </summary>
        protected override void ActivateContent()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
            }

            // Removing before adding leaves exactly one subscription per parameter, however often
            // activation runs.
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;

            _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;

            base.ActivateContent();
        }

        /// <summary>
        /// Base deactivation runs before the handlers are detached; the null checks cover
        /// deactivation before the parameters were ever fetched.
        /// </summary>
        protected override void DeactivateContent()
        {
            base.DeactivateContent();

            if (_mdcSourceParameter != null)
            {
                _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            }

            if (_ssc4SourceSelectionParameter != null)
            {
                _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            }
        }

        /// <summary>
        /// Creation order matters: SSC 4 first, then SSC 1 or SSC 2, then distance and level,
        /// because each later ShouldBeActive rule and chart title reads the chart fields set by
        /// earlier steps.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            InitializeEssentialParameters();
            // Collects the charts in creation order to decide whether their time controls are
            // linked.
            var componentsToReciprocallyBindTimeControl = new List<IChartAreaViewModel>();
            if (Ssc4SwitchCountChartShouldBeActive)
            {
                InitializeSsc4SwitchCountChart();
                componentsToReciprocallyBindTimeControl.Add(_ssc4SwitchCountChart);
            }

            // At most one of SSC 1 and SSC 2 gets a chart; SSC 1 wins when both qualify.
            if (Ssc1SwitchCountChartShouldBeActive)
            {
                InitializeSsc1SwitchCountChart();
                componentsToReciprocallyBindTimeControl.Add(_ssc1SwitchCountChart);
            }
            else if (Ssc2SwitchCountChartShouldBeActive)
            {
                InitializeSsc2SwitchCountChart();
                componentsToReciprocallyBindTimeControl.Add(_ssc2SwitchCountChart);
            }

            if (DistanceChartShouldBeActive)
            {
                InitializeMeasurementValueChart();
                componentsToReciprocallyBindTimeControl.Add(_distanceChart);
            }

            if (LevelChartShouldBeActive)
            {
                InitializeLevelValueChart();
                componentsToReciprocallyBindTimeControl.Add(_levelChart);
            }

            // Time controls are linked only for exactly two charts, e.g. SSC 4 plus the SSC 1
            // counter feeding it; one chart, or three or more, skips linking.
            if (componentsToReciprocallyBindTimeControl.Count == 2)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(
                    componentsToReciprocallyBindTimeControl[0] as IHaveTimeControls,
                    componentsToReciprocallyBindTimeControl[1] as IHaveTimeControls);
            }
        }

        /// <summary>
        /// Fills each created chart with its value graph; each setter clears old graphs first, so
        /// repeated calls do not stack graphs.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            // Fetched once and shared by all switch-counter graphs below.
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            if (DistanceChartIsActive)
            {
                SetDistanceLineGraphToDistanceChart();
            }

            if (LevelChartIsActive)
            {
                SetLevelLineGraphToLevelChart();
            }

            // Mirrors the SSC 1 or SSC 2 exclusivity from chart creation.
            if (Ssc1SwitchCountChartIsActive)
            {
                var sscXCountParameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
                // The graph shows the live measurement signal while MDC is in the SSC 1 state and
                // the count parameter in every other assigned MDC state.
                var requiredMdcStateToBeActive = MdcSourceParameter.States.Ssc1;
                var remainingMdcStateComplementary = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc1);
                SetSscXBarLineGraphToCountChart(_ssc1SwitchCountChart, sscXCountParameter, remainingMdcStateComplementary, requiredMdcStateToBeActive, "SSC 1", measurementValueSignal);
            }
            else if (Ssc2SwitchCountChartIsActive)
            {
                var ssc2CountParameter = DeviceModel.GetParameter<Ssc2SwitchCountParameter>();
                var requiredMdcStateToBeActive = MdcSourceParameter.States.Ssc2;
                var remainingMdcStateComplementary = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc2);
                SetSscXBarLineGraphToCountChart(_ssc2SwitchCountChart, ssc2CountParameter, remainingMdcStateComplementary, requiredMdcStateToBeActive, "SSC 2", measurementValueSignal);
            }

            if (Ssc4SwitchCountChartIsActive)
            {
                var sscXCountParameter = DeviceModel.GetParameter<Ssc4SwitchCountParameter>();
                var requiredMdcStateToBeActive = MdcSourceParameter.States.Ssc4;
                var remainingMdcStateComplementary = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc4);
                SetSscXBarLineGraphToCountChart(_ssc4SwitchCountChart, sscXCountParameter, remainingMdcStateComplementary, requiredMdcStateToBeActive, "SSC 4", measurementValueSignal);
            }
        }

        /// <summary>
        /// State graphs exist only on the distance chart; without it nothing is drawn.
        /// </summary>
        protected override void AddStateOverTimeGraphsToCharts()
        {
            if (!DistanceChartIsActive)
            {
                return;
            }

            // Cleared before adding so a rebuild does not duplicate the quality graph.
            _distanceChart.ClearStateGraphs();
            // Maps binary value 0 to "Ok" and 1 to "Critical signal" with their colors.
            var graphStates = new List<StateOverTimeGraphState>()
            {
                new("Ok", SignalColors.OkColor, 0),
                new("Critical signal", SignalColors.AlertColor, 1)
            };

            // Devices without a quality bit signal get no state graph, only the cleared chart.
            if (DeviceModel.HasSignal<QualityBitStateSignal>())
            {
                var qualityDataSource =
                    new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<QualityBitStateSignal>());
                _distanceChart.AddStateGraph("Quality", qualityDataSource, graphStates);
            }
        }

        /// <summary>
        /// Draws set-point sliders: the SSC 1 or SSC 2 set points go on the chart that shows that
        /// SSC's input, and the SSC 4 set points go on the counter chart feeding SSC 4.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            ILongParameter setPoint1;
            // Left null unless the device has both a second set point and a switch mode, so a
            // single-set-point device passes null for both.
            ILongParameter setPoint2 = null;
            ILongParameter mode = null;
            ILongParameter polarity;

            // Without an SSC 4 chart, the SSC 1 input is distance or level, so its sliders go
            // there.
            if (Ssc1SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive)
            {
                setPoint1 = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                if (DeviceModel.HasParameter<Ssc1SetPoint2Parameter>() &&
                    DeviceModel.HasParameter<Ssc1SwitchModeParameter>())
                {
                    setPoint2 = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
                    mode = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
                }

                polarity = DeviceModel.GetParameter<Ssc1PolarityParameter>();
                // Distance is preferred over level when both charts exist; with neither, there is
                // no chart to draw on.
                var chartAreaViewModel = DistanceChartIsActive ?
                        _distanceChart
                    : LevelChartIsActive ?
                        _levelChart
                    : null;
                if (chartAreaViewModel == null)
                {
                    // This branch runs only while no SSC 4 chart exists, so returning skips no SSC
                    // 4 sliders.
                    return;
                }

                ChartUtils.SetChartSliderToChart(chartAreaViewModel, setPoint1, setPoint2, mode, polarity);
            }
            else if (Ssc2SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive)
            {
                setPoint1 = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
                if (DeviceModel.HasParameter<Ssc2SetPoint2Parameter>() &&
                    DeviceModel.HasParameter<Ssc2SwitchModeParameter>())
                {
                    setPoint2 = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
                    mode = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
                }

                polarity = DeviceModel.GetParameter<Ssc2PolarityParameter>();

                var chartAreaViewModel = DistanceChartIsActive ?
                        _distanceChart
                    : LevelChartIsActive ?
                        _levelChart
                    : null;
                if (chartAreaViewModel == null)
                {
                    return;
                }

                ChartUtils.SetChartSliderToChart(chartAreaViewModel, setPoint1, setPoint2, mode, polarity);
            }

            // With an SSC 4 chart, the SSC 1 or SSC 2 counter is its input, so SSC 4 set points,
            // second set point and mode are drawn on that counter chart; all four parameters are
            // fetched unconditionally.
            if (Ssc4SwitchCountChartIsActive)
            {
                setPoint1 = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
                setPoint2 = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
                mode = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
                polarity = DeviceModel.GetParameter<Ssc4PolarityParameter>();
                if (Ssc1SwitchCountChartIsActive)
                {
                    ChartUtils.SetChartSliderToChart(_ssc1SwitchCountChart, setPoint1, setPoint2, mode,
                        polarity);
                }

                if (Ssc2SwitchCountChartIsActive)
                {
                    ChartUtils.SetChartSliderToChart(_ssc2SwitchCountChart, setPoint1, setPoint2, mode,
                        polarity);
                }
            }
        }

        /// <summary>
        /// Nulling the fields after base disposal marks every chart as not created, so the next
        /// initialization recomputes all rules from scratch.
        /// </summary>
        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();
            _distanceChart = null;
            _levelChart = null;
            _ssc1SwitchCountChart = null;
            _ssc2SwitchCountChart = null;
            _ssc4SwitchCountChart = null;
        }

        /// <summary>
        /// Refreshes both source parameters before any ShouldBeActive rule reads them, so chart
        /// choice uses current device values.
        /// </summary>
        private void InitializeEssentialParameters()
        {
            _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();
            _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
            _ssc4SourceSelectionParameter.UpdateIfDynamicOrNotInSync();
        }

        /// <summary>
        /// True when a wanted chart is missing; together with the next check it decides whether to
        /// rebuild.
        /// </summary>
        private bool ChartIsActiveButNotInitialized() =>
            Ssc1SwitchCountChartShouldBeActive && !Ssc1SwitchCountChartIsActive
            || Ssc2SwitchCountChartShouldBeActive && !Ssc2SwitchCountChartIsActive
            || Ssc4SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive
            || DistanceChartShouldBeActive && !DistanceChartIsActive
            || LevelChartShouldBeActive && !LevelChartIsActive;

        /// <summary>
        /// True when a created chart is no longer wanted.
        /// </summary>
        private bool ChartIsNotActiveButInitialized() =>
            !Ssc1SwitchCountChartShouldBeActive && Ssc1SwitchCountChartIsActive
            || !Ssc2SwitchCountChartShouldBeActive && Ssc2SwitchCountChartIsActive
            || !Ssc4SwitchCountChartShouldBeActive && Ssc4SwitchCountChartIsActive
            || !DistanceChartShouldBeActive && DistanceChartIsActive
            || !LevelChartShouldBeActive && LevelChartIsActive;

        /// <summary>
        /// The suffix names the SSC whose counter chart exists, e.g. an SSC 1 chart gives "Level
        /// over Time as Input of SSC 1"; this relies on counter charts being created before this
        /// method.
        /// </summary>
        private void InitializeLevelValueChart()
        {
            var title = "Level over Time";
            if (Ssc1SwitchCountChartIsActive)
            {
                title += " as Input of SSC 1";
            }
            else if (Ssc2SwitchCountChartIsActive)
            {
                title += " as Input of SSC 2";
            }

            var chartTitle = new ChartTitle(title);
            // The Y axis is configured from the device's level parameter.
            var levelChartConfig = new ChartAxisConfig(DeviceModel.GetParameter<ILevelParameter>());
            _levelChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                    chartTitle,
                    levelChartConfig,
                    CreateChartSettingSelector(ChartKeys.Level)));
        }

        private void InitializeMeasurementValueChart()
        {
            var title = "Distance over Time";
            if (Ssc1SwitchCountChartIsActive)
            {
                title += " as Input of SSC 1";
            }
            else if (Ssc2SwitchCountChartIsActive)
            {
                title += " as Input of SSC 2";
            }

            var chartTitle = new ChartTitle(title);
            // The Y axis is configured from the device's distance parameter.
            var measurementValueChartConfig = new ChartAxisConfig(DeviceModel.GetParameter<IDistanceParameter>());
            _distanceChart =
                AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(
                    _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                        chartTitle,
                        measurementValueChartConfig,
                        CreateChartSettingSelector(ChartKeys.Distance)));

            // When the device has an SSC 1 first set point, the Y range is set to that parameter's
            // limiter minimum and maximum.
            if (!DeviceModel.HasParameter<Ssc1SetPoint1Parameter>())
            {
                return;
            }

            var ssc1SetPoint1 = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
            if (ssc1SetPoint1 != null)
            {
                _distanceChart.SetAxisYRangeByCode(ssc1SetPoint1.Limiter.Min,
                    ssc1SetPoint1.Limiter.Max);
            }
        }

        /// <summary>
        /// Gets the "as Input of SSC 4" suffix only if the SSC 4 chart was created earlier in the
        /// same initialization.
        /// </summary>
        private void InitializeSsc1SwitchCountChart()
        {
            var title = "SSC 1 Switch Counter over Time";
            if (Ssc4SwitchCountChartIsActive)
            {
                title += " as Input of SSC 4";
            }

            var chartTitle = new ChartTitle(title);
            _ssc1SwitchCountChart = AddDeviceDocComponent<IBarOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle
                    , SscCountMinRangeValue, SscCountMaxRangeValue,
                    CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount)));
        }

        private void InitializeSsc2SwitchCountChart()
        {
            var title = "SSC 2 Switch Counter over Time";
            if (Ssc4SwitchCountChartIsActive)
            {
                title += " as Input of SSC 4";
            }

            var chartTitle = new ChartTitle(title);
            _ssc2SwitchCountChart = AddDeviceDocComponent<IBarOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle
                    , SscCountMinRangeValue, SscCountMaxRangeValue,
                    CreateChartSettingSelector(ChartKeys.Ssc2SwitchCount)));
        }

        /// <summary>
        /// The SSC 4 chart has no input suffix because it is always created first.
        /// </summary>
        private void InitializeSsc4SwitchCountChart()
        {
            var chartTitle = new ChartTitle("SSC 4 Switch Counter over Time");
            _ssc4SwitchCountChart = AddDeviceDocComponent<IBarOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle
                    , SscCountMinRangeValue, SscCountMaxRangeValue,
                    CreateChartSettingSelector(ChartKeys.Ssc4SwitchCount)));
        }

        /// <summary>
        /// Full rebuild in a fixed order: dispose nulls the fields, initialize recreates charts
        /// from fresh parameter values, and the three fill steps populate them.
        /// </summary>
        private void UpdateActiveCharts()
        {
            lock (_chartInstancesLock)
            {
                DisposeDeviceDocComponents();
                InitializeDeviceDocComponents();
                AddValueOverTimeGraphsToCharts();
                AddStateOverTimeGraphsToCharts();
                AddChartSlidersToCharts();
            }
        }

        /// <summary>
        /// The level line reads the measurement signal while MDC is in the Level state and the
        /// level parameter in all other assigned MDC states.
        /// </summary>
        private void SetLevelLineGraphToLevelChart()
        {
            _levelChart.ClearGraphs();
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var levelParameter = DeviceModel.GetParameter<LevelParameter>();
            var valueMdcDependentDataSource =
                new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);

            var mdcStateComplement = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Level);

            valueMdcDependentDataSource.AddMdcDependentDataSourceSignal(
                measurementValueSignal, MdcSourceParameter.States.Level);
            valueMdcDependentDataSource.AddMdcDependentDataSourceParameter(
                levelParameter, mdcStateComplement);

            _levelChart.AddGraph("Level", valueMdcDependentDataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Same switching as the level graph, using the Distance state and the distance parameter.
        /// </summary>
        private void SetDistanceLineGraphToDistanceChart()
        {
            _distanceChart.ClearGraphs();
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();
            var valueMdcDependentDataSource =
                new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);

            var mdcStateComplement = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Distance);
            valueMdcDependentDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal,
                MdcSourceParameter.States.Distance);
            valueMdcDependentDataSource.AddMdcDependentDataSourceParameter(distanceParameter, mdcStateComplement);

            _distanceChart.AddGraph("Distance", valueMdcDependentDataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Shared by all three counter charts: the signal is used in the required MDC state and the
        /// count parameter in the listed remaining states; SetGraph is used after clearing.
        /// </summary>
        private void SetSscXBarLineGraphToCountChart(IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm,
            ILongParameter sscXCountParameter, IEnumerable<Enum> remainingMdcStates, Enum requiredState, string graphTitle, INumericSignal measurementValueSignal)
        {
            barOverTimeChartAreaVm.ClearGraphs();
            var valueMdcDependentDataSource =
                new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
            valueMdcDependentDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, requiredState);
            valueMdcDependentDataSource.AddMdcDependentDataSourceParameter(sscXCountParameter, remainingMdcStates);

            barOverTimeChartAreaVm.SetGraph(graphTitle, valueMdcDependentDataSource, SignalColors.StationaryValueColor);
        }

        /// <summary>
        /// Rebuilds only on a mismatch, then calls the base activation directly rather than this
        /// class's override, so the handlers are not re-subscribed from inside an event.
        /// </summary>
        private void UpdateAndActivateChartsIfNecessary()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                base.ActivateContent();
            }
        }

        /// <summary>
        /// A change of the SSC 4 input selection can add or drop the SSC 1 or SSC 2 counter chart.
        /// </summary>
        private void Ssc4SourceSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) =>
            UpdateAndActivateChartsIfNecessary();

        /// <summary>
        /// A change of the MDC source can change every chart rule, so the full mismatch check runs.
        /// </summary>
        private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) =>
            UpdateAndActivateChartsIfNecessary();
    }
}
