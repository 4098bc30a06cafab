/*
 * Chooses and builds the time charts of a device document from two device parameters, the MDC
 * source and the SSC 4 source selection. It builds at most one switch-counter bar chart among SSC
 * 1, 2 and 3, an optional SSC 4 bar chart, and at most one line chart for distance or frequency. A
 * chart exists exactly while its field is non-null, and the rules that decide which charts are
 * wanted read those same fields, so charts must be created in a fixed order. On activation, and
 * whenever either parameter raises ValueChanged, the wanted set is compared with the built set; on
 * any mismatch all charts are disposed and rebuilt under a lock, then filled with graphs and
 * set-point sliders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases
{
    public abstract class DataAcquisitionDocViewModelBase : DeviceDocBaseViewModel<SelrivanDeviceModelBase>
    {
        #region Constants

        /// <summary>
        /// Lower and upper bounds passed to every switch-counter bar chart created below; all four
        /// SSC charts share the range 1 to 2147483.
        /// </summary>
        private const double SscCountMinRangeValue = 1.0;
        private const double SscCountMaxRangeValue = 2147483.0; // Default value of MAX_LIMIT_PERIODS parameter

        #endregion

        #region Members

        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Guards UpdateActiveCharts so that one dispose-and-rebuild sequence on this instance
        /// finishes before another starts, including rebuilds started from the ValueChanged
        /// handlers.
        /// </summary>
        private readonly object _chartInstancesLock = new object();
        private ILineOverTimeChartAreaViewModel _distanceChart;
        private ILineOverTimeChartAreaViewModel _frequencyChart;
        /// <summary>
        /// Set in InitializeEssentialParameters together with _ssc4SourceSelectionParameter; every
        /// ...ShouldBeActive property dereferences them, so they must be assigned before
        /// ActivateContent or any chart comparison runs.
        /// </summary>
        private IMdcSourceParameter _mdcSourceParameter;
        private IBarOverTimeChartAreaViewModel _ssc1SwitchCountChart;
        private IBarOverTimeChartAreaViewModel _ssc2SwitchCountChart;
        private IBarOverTimeChartAreaViewModel _ssc3SwitchCountChart;
        private ISsc4SourceSelectionParameter _ssc4SourceSelectionParameter;
        private IBarOverTimeChartAreaViewModel _ssc4SwitchCountChart;
        /// <summary>
        /// Not assigned in this class, so it keeps its default false unless a derived class sets
        /// it.
        /// </summary>
        protected bool IsMonitoringDoc;

        #endregion

        #region Constructor

        /// <summary>
        /// Only stores the factory and sets the title; no parameter is read here, and charts are
        /// created only when InitializeDeviceDocComponents runs.
        /// </summary>
        protected DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
            DisplayName = DocTitles.DataAcquisition;
        }

        #endregion

        #region Properties

        #region Combined Properties

        /// <summary>
        /// Distance is wanted when the MDC source has distance active, or when an SSC 1 or SSC 2
        /// counter is wanted while no SSC 4 chart exists. With an SSC 4 chart present, SSC 1 and 2
        /// are shown as input of SSC 4, and no distance chart is added on their account.
        /// </summary>
        private bool DistanceChartShouldBeActive => _mdcSourceParameter.IsDistanceActive() || Ssc1SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive ||
                                                    Ssc2SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive;

        /// <summary>
        /// The SSC 3 part reads the chart field, so it becomes true only after
        /// InitializeSsc3SwitchCountChart has run.
        /// </summary>
        private bool FrequencyChartShouldBeActive => _mdcSourceParameter.IsFrequencyActive() || Ssc3SwitchCountChartIsActive;

        /// <summary>
        /// Wanted either directly through the MDC source or, once an SSC 4 chart exists, through
        /// the SSC 4 source selection. Example: if the MDC source has only SSC 4 active and the
        /// selection names the SSC 1 counter, this is false before the SSC 4 chart is created and
        /// true afterwards.
        /// </summary>
        private bool Ssc1SwitchCountChartShouldBeActive => _mdcSourceParameter.IsSsc1Active() || Ssc4SwitchCountChartIsActive && _ssc4SourceSelectionParameter.IsSsc1SwitchCounterActive();
        private bool Ssc2SwitchCountChartShouldBeActive => _mdcSourceParameter.IsSsc2Active() || Ssc4SwitchCountChartIsActive && _ssc4SourceSelectionParameter.IsSsc2SwitchCounterActive();
        /// <summary>
        /// SSC 3 and SSC 4 depend on the MDC source alone.
        /// </summary>
        private bool Ssc3SwitchCountShouldBeActive => _mdcSourceParameter.IsSsc3Active();
        private bool Ssc4SwitchCountChartShouldBeActive => _mdcSourceParameter.IsSsc4Active();

        /// <summary>
        /// DisposeDeviceDocComponents nulls all six fields, which turns every one of these
        /// properties false again.
        /// </summary>
        private bool DistanceChartIsActive => _distanceChart != null;
        private bool FrequencyChartIsActive => _frequencyChart != null;

        private bool Ssc1SwitchCountChartIsActive => _ssc1SwitchCountChart != null;
        private bool Ssc2SwitchCountChartIsActive => _ssc2SwitchCountChart != null;
        private bool Ssc3SwitchCountChartIsActive => _ssc3SwitchCountChart != null;
        private bool Ssc4SwitchCountChartIsActive => _ssc4SwitchCountChart != null;

        #endregion

        public override int SortingIndex => 0;

        #endregion

        #region Methodsp

        /// <summary>
        /// Matches the monitoring tabbed doc when IsMonitoringDoc is true, otherwise the
        /// parametrization tabbed doc; any other item gives false.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc ? item is MonitoringTabbedDocViewModel : item is ParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// Rebuilds the charts only if the wanted and the built sets differ, then subscribes to
        /// both parameters and activates the base. Relies on InitializeDeviceDocComponents having
        /// assigned the two parameter fields.
        /// </summary>
        protected override void ActivateContent()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
                UpdateActiveCharts();

            // Removing before adding leaves a single subscription per parameter even when
            // ActivateContent runs several times without deactivation in between.
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;

            _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;

            base.ActivateContent();
        }

        /// <summary>
        /// Base deactivation runs first; the handlers are detached only when a device model is
        /// present, after which parameter changes no longer trigger rebuilds.
        /// </summary>
        protected override void DeactivateContent()
        {
            base.DeactivateContent();

            if (DeviceModel != null)
                _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;

            if (DeviceModel != null)
                _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
        }

        /// <summary>
        /// Creation order matters: the SSC 4 chart comes first because the SSC 1 and SSC 2 rules
        /// and titles check whether it exists, and the SSC charts come before distance and
        /// frequency because those rules and titles check which SSC chart exists.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            // Must run first, since every condition below reads both parameter fields.
            InitializeEssentialParameters();

            var activeCharts = new List<IChartAreaViewModel>();

            if (Ssc4SwitchCountChartShouldBeActive)
            {
                InitializeSsc4SwitchCountChart();
                activeCharts.Add(_ssc4SwitchCountChart);
            }

            // Only one of SSC 1, 2 and 3 is built, in that priority, even if the MDC source marks
            // several of them.
            if (Ssc1SwitchCountChartShouldBeActive)
            {
                InitializeSsc1SwitchCountChart();
                activeCharts.Add(_ssc1SwitchCountChart);
            }
            else if (Ssc2SwitchCountChartShouldBeActive)
            {
                InitializeSsc2SwitchCountChart();
                activeCharts.Add(_ssc2SwitchCountChart);
            }
            else if (Ssc3SwitchCountShouldBeActive)
            {
                InitializeSsc3SwitchCountChart();
                activeCharts.Add(_ssc3SwitchCountChart);
            }

            // Distance takes priority over frequency, so at most one line chart is built.
            if (DistanceChartShouldBeActive)
            {
                InitializeDistanceChart();
                activeCharts.Add(_distanceChart);
            }
            else if (FrequencyChartShouldBeActive)
            {
                InitializeFrequencyChart();
                activeCharts.Add(_frequencyChart);
            }

            // Example: SSC 1 alone gives [SSC 1, distance], bound; SSC 4 with the selection naming
            // SSC 1 gives [SSC 4, SSC 1], bound; SSC 4 plus SSC 3 gives SSC 4, SSC 3 and
            // frequency, three charts, and no binding here.
            if (activeCharts.Count == 2)
                // Bind XAxis
                ChartUtils.BindFunctionOfTimeControlsReciprocal(activeCharts[0] as IHaveTimeControls, activeCharts[1] as IHaveTimeControls, TimeControls.All);
        }

        /// <summary>
        /// Follows the same exclusive choices as InitializeDeviceDocComponents. The measurement
        /// signal is fetched once and shared by every bar graph.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();

            if (DistanceChartIsActive)
                SetDistanceLineGraphToDistanceChart();
            else if (FrequencyChartIsActive)
                SetFrequencyLineGraphToFrequencyChart();

            // Each SSC graph gets the counter parameter of its own SSC. The measurement signal is
            // registered under that SSC's own counter state, and the counter parameter under every
            // other assigned MDC state.
            if (Ssc1SwitchCountChartIsActive)
            {
                var sscXSwitchCountParameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc1SwitchCounter);
                var requiredState = MdcSourceParameter.States.Ssc1SwitchCounter;

                SetSscXBarLineGraphToCountChart(_ssc1SwitchCountChart, sscXSwitchCountParameter, remainingMdcStates, requiredState, "SSC 1", measurementValueSignal);
            }
            else if (Ssc2SwitchCountChartIsActive)
            {
                var sscXSwitchCountParameter = DeviceModel.GetParameter<Ssc2SwitchCountParameter>();
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc2SwitchCounter);
                var requiredState = MdcSourceParameter.States.Ssc2SwitchCounter;

                SetSscXBarLineGraphToCountChart(_ssc2SwitchCountChart, sscXSwitchCountParameter, remainingMdcStates, requiredState, "SSC 2", measurementValueSignal);
            }
            else if (Ssc3SwitchCountChartIsActive)
            {
                var sscXSwitchCountParameter = DeviceModel.GetParameter<Ssc3SwitchCountParameter>();
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc3SwitchCounter);
                var requiredState = MdcSourceParameter.States.Ssc3SwitchCounter;

                SetSscXBarLineGraphToCountChart(_ssc3SwitchCountChart, sscXSwitchCountParameter, remainingMdcStates, requiredState, "SSC 3", measurementValueSignal);
            }

            if (Ssc4SwitchCountChartIsActive)
            {
                var sscXSwitchCountParameter = DeviceModel.GetParameter<Ssc4SwitchCountParameter>();
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc4SwitchCounter);
                var requiredState = MdcSourceParameter.States.Ssc4SwitchCounter;

                SetSscXBarLineGraphToCountChart(_ssc4SwitchCountChart, sscXSwitchCountParameter, remainingMdcStates, requiredState, "SSC 4", measurementValueSignal);
            }
        }

        /// <summary>
        /// SSC 1 or SSC 2 set-point sliders go onto the distance chart, and SSC 3 sliders go onto
        /// the frequency chart. When an SSC 4 chart exists, the SSC 1 and SSC 2 branches are
        /// skipped, and the SSC 4 set points go onto the SSC 1 or SSC 2 counter chart instead.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            ILongParameter setPoint1Parameter;
            ILongParameter setPoint2Parameter;
            ILongParameter switchModeParameter;
            ILongParameter outPolarityParameter;

            // The !Ssc4SwitchCountChartIsActive checks mirror DistanceChartShouldBeActive, which
            // adds the distance chart for SSC 1 or SSC 2 only when no SSC 4 chart exists.
            if (Ssc1SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive)
            {
                setPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                setPoint2Parameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
                switchModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
                outPolarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();

                ChartUtils.SetChartSliderToChart(_distanceChart, setPoint1Parameter, setPoint2Parameter, switchModeParameter, outPolarityParameter);
            }
            else if (Ssc2SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive)
            {
                setPoint1Parameter = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
                setPoint2Parameter = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
                switchModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
                outPolarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();

                ChartUtils.SetChartSliderToChart(_distanceChart, setPoint1Parameter, setPoint2Parameter, switchModeParameter, outPolarityParameter);
            }
            else if (Ssc3SwitchCountChartIsActive)
            {
                setPoint1Parameter = DeviceModel.GetParameter<Ssc3SetPoint1Parameter>();
                setPoint2Parameter = DeviceModel.GetParameter<Ssc3SetPoint2Parameter>();
                switchModeParameter = DeviceModel.GetParameter<Ssc3SwitchModeParameter>();
                outPolarityParameter = DeviceModel.GetParameter<Ssc3PolarityParameter>();

                ChartUtils.SetChartSliderToChart(_frequencyChart, setPoint1Parameter, setPoint2Parameter, switchModeParameter, outPolarityParameter);
            }

            if (Ssc4SwitchCountChartIsActive)
            {
                setPoint1Parameter = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
                setPoint2Parameter = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
                switchModeParameter = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
                outPolarityParameter = DeviceModel.GetParameter<Ssc4PolarityParameter>();

                // Example: with the MDC source on SSC 4 and the selection naming SSC 1, the charts
                // are SSC 4 and SSC 1; every branch above fails, and the SSC 4 set points land on
                // the SSC 1 chart. The SSC 2 call passes false as its final argument, unlike every
                // other slider call.
                if (Ssc1SwitchCountChartIsActive)
                    ChartUtils.SetChartSliderToChart(_ssc1SwitchCountChart, setPoint1Parameter, setPoint2Parameter, switchModeParameter, outPolarityParameter);

                if (Ssc2SwitchCountChartIsActive)
                    ChartUtils.SetChartSliderToChart(_ssc2SwitchCountChart, setPoint1Parameter, setPoint2Parameter, switchModeParameter, outPolarityParameter, false);
            }
        }

        /// <summary>
        /// Nulling the fields after the base disposal is what resets every ...IsActive property.
        /// UpdateActiveCharts depends on that reset before it re-decides which charts to build.
        /// </summary>
        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();

            _distanceChart = null;
            _frequencyChart = null;
            _ssc1SwitchCountChart = null;
            _ssc2SwitchCountChart = null;
            _ssc3SwitchCountChart = null;
            _ssc4SwitchCountChart = null;
        }

        /// <summary>
        /// Fetches both parameters and calls UpdateIfDynamicOrNotInSync on each before any chart
        /// rule reads their values.
        /// </summary>
        private void InitializeEssentialParameters()
        {
            _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();

            _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
            _ssc4SourceSelectionParameter.UpdateIfDynamicOrNotInSync();
        }

        /// <summary>
        /// True when any chart is wanted but missing. The wanted values themselves read the current
        /// chart fields, so the comparison is made against the set built last time.
        /// </summary>
        private bool ChartIsActiveButNotInitialized()
        {
            return Ssc1SwitchCountChartShouldBeActive && !Ssc1SwitchCountChartIsActive
                   || Ssc2SwitchCountChartShouldBeActive && !Ssc2SwitchCountChartIsActive
                   || Ssc3SwitchCountShouldBeActive && !Ssc3SwitchCountChartIsActive
                   || Ssc4SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive
                   || DistanceChartShouldBeActive && !DistanceChartIsActive
                   || FrequencyChartShouldBeActive && !FrequencyChartIsActive;
        }

        /// <summary>
        /// True when any chart exists but is no longer wanted. Together with
        /// ChartIsActiveButNotInitialized it detects any difference between the wanted and the
        /// built sets.
        /// </summary>
        private bool ChartIsNotActiveButInitialized()
        {
            return !Ssc1SwitchCountChartShouldBeActive && Ssc1SwitchCountChartIsActive
                   || !Ssc2SwitchCountChartShouldBeActive && Ssc2SwitchCountChartIsActive
                   || !Ssc3SwitchCountShouldBeActive && Ssc3SwitchCountChartIsActive
                   || !Ssc4SwitchCountChartShouldBeActive && Ssc4SwitchCountChartIsActive
                   || !DistanceChartShouldBeActive && DistanceChartIsActive
                   || !FrequencyChartShouldBeActive && FrequencyChartIsActive;
        }

        /// <summary>
        /// The y axis is fixed to 0 to 32759 mm. The title suffix names SSC 1 or SSC 2 only if that
        /// chart already exists, which the creation order in InitializeDeviceDocComponents ensures.
        /// </summary>
        private void InitializeDistanceChart()
        {
            var yAxisConfig = new ChartAxisConfig("Distance out (scaled)", Ralrarex.Common.Utils.Unit.Millimeter, 0.0, 32759.0);

            var chartTitleText = "Distance over Time";
            if (Ssc1SwitchCountChartIsActive)
                chartTitleText += " as Input of SSC 1";
            else if (Ssc2SwitchCountChartIsActive)
                chartTitleText += " as Input of SSC 2";

            var chartTitle = new ChartTitle(chartTitleText);

            _distanceChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, yAxisConfig, CreateChartSettingSelector(ChartKeys.Distance)));
        }

        /// <summary>
        /// Same pattern with a 0 to 1250 Hz axis. When frequency was chosen only because of SSC 3,
        /// the SSC 3 chart already exists, so the suffix is added.
        /// </summary>
        private void InitializeFrequencyChart()
        {
            var yAxisConfig = new ChartAxisConfig("Frequency", Ralrarex.Common.Utils.Unit.Hertz, 0.0, 1250.0);

            var chartTitleText = "Frequency over Time";
            if (Ssc3SwitchCountChartIsActive)
                chartTitleText += " as Input of SSC 3";

            var chartTitle = new ChartTitle(chartTitleText);

            _frequencyChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, yAxisConfig, CreateChartSettingSelector(ChartKeys.Frequency)));
        }

        /// <summary>
        /// The suffix depends on the SSC 4 chart having been created before this one.
        /// </summary>
        private void InitializeSsc1SwitchCountChart()
        {
            var chartTitleText = "SSC 1 Switch Counter over Time";
            if (Ssc4SwitchCountChartIsActive)
                chartTitleText += " as Input of SSC 4";

            var chartTitle = new ChartTitle(chartTitleText);

            _ssc1SwitchCountChart = AddDeviceDocComponent<IBarOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, SscCountMinRangeValue, SscCountMaxRangeValue, CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount)));
        }

        private void InitializeSsc2SwitchCountChart()
        {
            var chartTitleText = "SSC 2 Switch Counter over Time";
            if (Ssc4SwitchCountChartIsActive)
                chartTitleText += " as Input of SSC 4";

            var chartTitle = new ChartTitle(chartTitleText);

            _ssc2SwitchCountChart = AddDeviceDocComponent<IBarOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, SscCountMinRangeValue, SscCountMaxRangeValue, CreateChartSettingSelector(ChartKeys.Ssc2SwitchCount)));
        }

        private void InitializeSsc3SwitchCountChart()
        {
            var chartTitle = new ChartTitle("SSC 3 Switch Counter over Time");

            _ssc3SwitchCountChart = AddDeviceDocComponent<IBarOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, SscCountMinRangeValue, SscCountMaxRangeValue, CreateChartSettingSelector(ChartKeys.Ssc3SwitchCount)));
        }

        private void InitializeSsc4SwitchCountChart()
        {
            var chartTitle = new ChartTitle("SSC 4 Switch Counter over Time");

            _ssc4SwitchCountChart = AddDeviceDocComponent<IBarOverTimeChartAreaViewModel>(
                _chartAreaFactory.CreateBarOverTimeChartAreaViewModel(chartTitle, SscCountMinRangeValue, SscCountMaxRangeValue, CreateChartSettingSelector(ChartKeys.Ssc4SwitchCount)));
        }

        /// <summary>
        /// Full rebuild under the lock: dispose, re-decide and create the charts, then add the
        /// value graphs, the base class's state graphs and finally the sliders, which target the
        /// charts just created.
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
        /// Clears first so that a repeated call does not stack graphs. The data source gets the
        /// measurement signal for the distance state and the distance parameter for every other
        /// assigned MDC state.
        /// </summary>
        private void SetDistanceLineGraphToDistanceChart()
        {
            _distanceChart.ClearGraphs();

            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();

            var dataSource = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);
            var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Distance);

            dataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, MdcSourceParameter.States.Distance);
            dataSource.AddMdcDependentDataSourceParameter(distanceParameter, remainingMdcStates);

            _distanceChart.AddGraph("Distance out (scaled)", dataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Same pattern as the distance graph, using the frequency state and the frequency
        /// parameter.
        /// </summary>
        private void SetFrequencyLineGraphToFrequencyChart()
        {
            _frequencyChart.ClearGraphs();

            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var frequencyParameter = DeviceModel.GetParameter<FrequencyParameter>();

            var dataSource = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);
            var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Frequency);

            dataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, MdcSourceParameter.States.Frequency);
            dataSource.AddMdcDependentDataSourceParameter(frequencyParameter, remainingMdcStates);

            _frequencyChart.AddGraph("Frequency", dataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Shared by all four SSC bar charts. It uses SetGraph rather than AddGraph and builds the
        /// data source on the stored _mdcSourceParameter.
        /// </summary>
        private void SetSscXBarLineGraphToCountChart(IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm, INumericParameter sscXCountParameter, IEnumerable<Enum> remainingMdcStates, Enum requiredState,
            string graphTitle, INumericSignal measurementValueSignal)
        {
            barOverTimeChartAreaVm.ClearGraphs();

            var dataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);

            dataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, requiredState);
            dataSource.AddMdcDependentDataSourceParameter(sscXCountParameter, remainingMdcStates);

            barOverTimeChartAreaVm.SetGraph(graphTitle, dataSource, SignalColors.StationaryValueColor);
        }

        /// <summary>
        /// Both ValueChanged handlers run the same check-and-rebuild.
        /// </summary>
        private void Ssc4SourceSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateActiveChartsIfNecessary();
        }

        private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateActiveChartsIfNecessary();
        }

        /// <summary>
        /// After a rebuild it calls base.ActivateContent directly rather than this class's
        /// override, so the handler subscriptions and the chart comparison are not run again.
        /// </summary>
        private void UpdateActiveChartsIfNecessary()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                base.ActivateContent();
            }
        }

        #endregion
    }
}
