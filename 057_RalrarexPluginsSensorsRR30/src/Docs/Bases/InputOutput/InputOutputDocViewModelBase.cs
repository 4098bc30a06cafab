/*
 * Builds the input/output documentation view for an RR30 device model. It shows an optional analog
 * output configuration chart plus one pair of over-time charts, chosen from the digital output
 * mode and the SSC 4 source selection. The possible pairs are distance with SSC 1 state, distance
 * with SSC 2 state, SSC 1 switch count with SSC 4 state, and SSC 2 switch count with SSC 4 state;
 * at most one pair is built per pass. The chart fields double as state: a non-null field means
 * that chart exists, and comparing the wanted state (from parameters) with the built state (from
 * fields) decides whether to rebuild. Rebuilds run under a lock in a fixed order: dispose,
 * initialize, add value graphs, add state graphs, add sliders.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Digital.Output2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.RR30.Additions.MDC;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Bases.InputOutput
{
    /// <summary>
    /// Base for input/output document view models. OutputModeParameter is not assigned in this
    /// class and must be set before any mode check runs, because each check dereferences it without
    /// a null check.
    /// </summary>
    public abstract class InputOutputDocViewModelBase : DeviceDocBaseViewModel<RR30DeviceModelBase>
    {
        /// <summary>
        /// Serializes UpdateActiveCharts so that a teardown and rebuild started by one parameter
        /// change cannot interleave with another.
        /// </summary>
        private readonly object _chartInstancesLock = new object();
        private readonly IChartAreaFactory _chartAreaFactory;

        /// <summary>
        /// Chart fields stay null until their Initialize method runs and are reset to null on
        /// dispose; the built-state properties below treat null as not built.
        /// </summary>
        private IStationaryChartAreaViewModel _analogOutputConfigChart;
        private ILineOverTimeChartAreaViewModel _distanceChart;
        private IMdcSourceParameter _mdcSourceParameter;
        private IBinaryLineOverTimeChartAreaViewModel _ssc1BinaryChart;
        private IBarOverTimeChartAreaViewModel _ssc1SwitchCountChart;
        private IBinaryLineOverTimeChartAreaViewModel _ssc2BinaryChart;
        private IBarOverTimeChartAreaViewModel _ssc2SwitchCountChart;
        private IBinaryLineOverTimeChartAreaViewModel _ssc4BinaryChart;
        private ISsc4SourceSelectionParameter _ssc4SourceSelectionParameter;
        /// <summary>
        /// When true, the analog output range sliders are added read-only, while the SSC set-point
        /// sliders are always added editable.
        /// </summary>
        protected bool IsMonitoringDoc;
        protected IDigitalOutputSourceParameter OutputModeParameter;

        /// <summary>
        /// Wanted state, derived from the current parameter values; the SSC 4 pairs also depend on
        /// which switch counter the SSC 4 source selection names.
        /// </summary>
        private bool DistanceAndSsc1BinaryChartsShouldBeActive => Ssc1DigOutIsActive;
        private bool DistanceAndSsc2BinaryChartsShouldBeActive => Ssc2DigOutIsActive;
        private bool Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive => Ssc4DigOutIsActive && _ssc4SourceSelectionParameter.IsSsc1SwitchCounterActive();
        private bool Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive => Ssc4DigOutIsActive && _ssc4SourceSelectionParameter.IsSsc2SwitchCounterActive();

        /// <summary>
        /// Built state, derived from which chart fields are non-null. The SSC 1 and SSC 2 pairs
        /// share the distance chart, and both switch-count pairs share the SSC 4 binary chart, so
        /// the other field in each pair tells them apart.
        /// </summary>
        private bool DistanceChartIsActive => _distanceChart != null;
        private bool DistanceAndSsc1BinaryChartsAreActive => DistanceChartIsActive && _ssc1BinaryChart != null;
        private bool DistanceAndSsc2BinaryChartsAreActive => DistanceChartIsActive && _ssc2BinaryChart != null;
        private bool Ssc1SwitchCountAndSsc4BinaryChartsAreActive => _ssc1SwitchCountChart != null && _ssc4BinaryChart != null;
        private bool Ssc2SwitchCountAndSsc4BinaryChartsAreActive => _ssc2SwitchCountChart != null && _ssc4BinaryChart != null;

        /// <summary>
        /// Read the digital output mode from OutputModeParameter; a null parameter makes these
        /// throw a NullReferenceException.
        /// </summary>
        private bool Ssc1DigOutIsActive => OutputModeParameter.IsSsc1Active();
        private bool Ssc2DigOutIsActive => OutputModeParameter.IsSsc2Active();
        private bool Ssc4DigOutIsActive => OutputModeParameter.IsSsc4Active();

        protected InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        /// <summary>
        /// Rebuilds the charts only when wanted and built state differ, then reattaches the two
        /// change handlers. Removing each handler before adding it keeps exactly one subscription
        /// across repeated activations. _ssc4SourceSelectionParameter is read without a null check,
        /// so InitializeEssentialParameters must already have run.
        /// </summary>
        protected override void ActivateContent()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
            }

            _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;

            OutputModeParameter.ValueChanged -= OutputModeParameterValueChanged;
            OutputModeParameter.ValueChanged += OutputModeParameterValueChanged;

            base.ActivateContent();
        }

        /// <summary>
        /// Detaches the handlers after base deactivation; the null checks cover deactivation before
        /// the parameters were fetched.
        /// </summary>
        protected override void DeactivateContent()
        {
            base.DeactivateContent();

            if (_ssc4SourceSelectionParameter != null)
            {
                _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            }

            if (OutputModeParameter != null)
            {
                OutputModeParameter.ValueChanged -= OutputModeParameterValueChanged;
            }
        }

        /// <summary>
        /// Fetches the parameters and builds the analog chart if the device has that configuration.
        /// It then builds the first matching over-time pair in the order SSC 1, SSC 2, SSC 4 with
        /// SSC 1 counter, SSC 4 with SSC 2 counter. The early returns keep it to at most one pair;
        /// if nothing matches, only the analog chart is built.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            InitializeEssentialParameters();

            if (DeviceModel.HasAnalogOutputProcessValueConfiguration())
            {
                InitializeAnalogOutputConfigChart();
            }

            if (DistanceAndSsc1BinaryChartsShouldBeActive)
            {
                InitializeSsc1BinaryChart();
                InitializeDistanceChart();
                // Binding needs both chart instances, so it follows both Initialize calls; it
                // makes the pair's time axes move together.
                BindFunctionOfTimeControlsReciprocal(_distanceChart, _ssc1BinaryChart);
                return;
            }

            if (DistanceAndSsc2BinaryChartsShouldBeActive)
            {
                InitializeSsc2BinaryChart();
                InitializeDistanceChart();
                BindFunctionOfTimeControlsReciprocal(_distanceChart, _ssc2BinaryChart);
                return;
            }

            if (Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive)
            {
                InitializeSsc4BinaryChart();
                InitializeSsc1SwitchCountChart();
                BindFunctionOfTimeControlsReciprocal(_ssc1SwitchCountChart, _ssc4BinaryChart);
                return;
            }

            if (Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive)
            {
                InitializeSsc4BinaryChart();
                InitializeSsc2SwitchCountChart();
                BindFunctionOfTimeControlsReciprocal(_ssc2SwitchCountChart, _ssc4BinaryChart);
            }
        }

        /// <summary>
        /// Fills the built charts with data in the same priority order as initialization. It tests
        /// built state rather than wanted state, so only chart fields that exist are touched.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            if (DistanceAndSsc1BinaryChartsAreActive)
            {
                SetDistanceLineGraphToDistanceChart(measurementValueSignal);
                var ssc1StateSignal = DeviceModel.GetSignal<Ssc1StateSignal>();
                SetSscXBinaryLineGraphToBinaryChart(_ssc1BinaryChart, "SSC 1", ssc1StateSignal);
                return;
            }

            if (DistanceAndSsc2BinaryChartsAreActive)
            {
                SetDistanceLineGraphToDistanceChart(measurementValueSignal);
                var ssc2StateSignal = DeviceModel.GetSignal<Ssc2StateSignal>();
                SetSscXBinaryLineGraphToBinaryChart(_ssc2BinaryChart, "SSC 2", ssc2StateSignal);
                return;
            }

            if (Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
            {
                var ssc1SwitchCountParameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
                var remainingMeasurementStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc1);
                var ssc4StateSignal = DeviceModel.GetSignal<Ssc4StateSignal>();
                // The switch-count data source shows the measurement signal while the MDC source
                // is in the SSC 1 state and the count parameter for the remaining assigned states.
                SetSscXBarLineGraphToCountChart(_ssc1SwitchCountChart, ssc1SwitchCountParameter, remainingMeasurementStates, MdcSourceParameter.States.Ssc1, "SSC 1", measurementValueSignal);
                SetSscXBinaryLineGraphToBinaryChart(_ssc4BinaryChart, "SSC 4", ssc4StateSignal);
                return;
            }

            if (Ssc2SwitchCountAndSsc4BinaryChartsAreActive)
            {
                var ssc2SwitchCountParameter = DeviceModel.GetParameter<Ssc2SwitchCountParameter>();
                var remainingMeasurementStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc2);
                var ssc4StateSignal = DeviceModel.GetSignal<Ssc4StateSignal>();
                SetSscXBarLineGraphToCountChart(_ssc2SwitchCountChart, ssc2SwitchCountParameter, remainingMeasurementStates, MdcSourceParameter.States.Ssc2, "SSC 2", measurementValueSignal);
                SetSscXBinaryLineGraphToBinaryChart(_ssc4BinaryChart, "SSC 4", ssc4StateSignal);
            }
        }

        /// <summary>
        /// Adds the analog range sliders if that chart exists, then set-point sliders for the first
        /// active output mode. For SSC 1 or SSC 2 the sliders go on the distance chart, which is
        /// dereferenced directly, so initialization under the same mode must have built it.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            SetChartSliderToAnalogOutputChart();

            if (Ssc1DigOutIsActive)
            {
                var ssc1SetPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                var ssc1SetPoint2Parameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
                var ssc1SwitchModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
                var ssc1PolarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();
                _distanceChart.SetChartSliderToChart(ssc1SetPoint1Parameter, ssc1SetPoint2Parameter, ssc1SwitchModeParameter, ssc1PolarityParameter, readOnly: false);
                return;
            }

            if (Ssc2DigOutIsActive)
            {
                var ssc2SetPoint1Parameter = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
                var ssc2SetPoint2Parameter = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
                var ssc2SwitchModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
                var ssc2PolarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();
                _distanceChart.SetChartSliderToChart(ssc2SetPoint1Parameter, ssc2SetPoint2Parameter, ssc2SwitchModeParameter, ssc2PolarityParameter, readOnly: false);
                return;
            }

            if (Ssc4DigOutIsActive)
            {
                var ssc4SetPoint1Parameter = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
                var ssc4SetPoint2Parameter = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
                var ssc4SwitchModeParameter = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
                var ssc4PolarityParameter = DeviceModel.GetParameter<Ssc4PolarityParameter>();

                // The two checks are independent, but initialization builds at most one
                // switch-count chart, so at most one chart receives the SSC 4 sliders; if neither
                // exists, none are added.
                if (Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
                {
                    _ssc1SwitchCountChart.SetChartSliderToChart(ssc4SetPoint1Parameter, ssc4SetPoint2Parameter, ssc4SwitchModeParameter, ssc4PolarityParameter, readOnly: false);
                }

                if (Ssc2SwitchCountAndSsc4BinaryChartsAreActive)
                {
                    _ssc2SwitchCountChart.SetChartSliderToChart(ssc4SetPoint1Parameter, ssc4SetPoint2Parameter, ssc4SwitchModeParameter, ssc4PolarityParameter, readOnly: false);
                }
            }
        }

        /// <summary>
        /// Nulling every chart field after base disposal makes all built-state properties false, so
        /// the next mismatch check compares against an empty set.
        /// </summary>
        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();

            _analogOutputConfigChart = null;
            _distanceChart = null;

            _ssc1SwitchCountChart = null;
            _ssc2SwitchCountChart = null;

            _ssc1BinaryChart = null;
            _ssc2BinaryChart = null;
            _ssc4BinaryChart = null;
        }

        /// <summary>
        /// Fetches the MDC source and SSC 4 source selection parameters and refreshes each one if
        /// it is dynamic or out of sync, so the mode checks that follow read current values.
        /// </summary>
        protected virtual void InitializeEssentialParameters()
        {
            _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();

            _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
            _ssc4SourceSelectionParameter.UpdateIfDynamicOrNotInSync();
        }

        /// <summary>
        /// True when a wanted pair is not fully built. Example: switching the output mode to SSC 2
        /// while the SSC 1 pair exists makes the SSC 2 wanted state true while _ssc2BinaryChart is
        /// null, so this returns true.
        /// </summary>
        private bool ChartIsActiveButNotInitialized() => (DistanceAndSsc1BinaryChartsShouldBeActive && !DistanceAndSsc1BinaryChartsAreActive)
                                                           || (DistanceAndSsc2BinaryChartsShouldBeActive && !DistanceAndSsc2BinaryChartsAreActive)
                                                           || (Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive && !Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
                                                           || (Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive && !Ssc2SwitchCountAndSsc4BinaryChartsAreActive);

        /// <summary>
        /// True when a built pair is no longer wanted. Example: leaving SSC 1 mode while the
        /// distance and SSC 1 binary charts still exist returns true, which triggers a rebuild that
        /// nulls them.
        /// </summary>
        private bool ChartIsNotActiveButInitialized() => (!DistanceAndSsc1BinaryChartsShouldBeActive && DistanceAndSsc1BinaryChartsAreActive)
                                                           || (!DistanceAndSsc2BinaryChartsShouldBeActive && DistanceAndSsc2BinaryChartsAreActive)
                                                           || (!Ssc1SwitchCountAndSsc4BinaryChartsShouldBeActive && Ssc1SwitchCountAndSsc4BinaryChartsAreActive)
                                                           || (!Ssc2SwitchCountAndSsc4BinaryChartsShouldBeActive && Ssc2SwitchCountAndSsc4BinaryChartsAreActive);

        /// <summary>
        /// Builds a stationary chart of the two-point mapping from process value on x (distance in
        /// millimetres over the device distance range) to output value on y. Only the minimum
        /// parameters' Factor and Limiter are read, and they set the scale factors and limits for
        /// both ends.
        /// </summary>
        private void InitializeAnalogOutputConfigChart()
        {
            var minAnalogOutputProcessValueParameter = DeviceModel.GetParameter<IAnalogOutputMinProcessValueParameter>();
            var maxAnalogOutputProcessValueParameter = DeviceModel.GetParameter<IAnalogOutputMaxProcessValueParameter>();
            var minAnalogOutputValueParameter = DeviceModel.GetParameter<IAnalogOutputMinValueLongParameter>();
            var maxAnalogOutputValueParameter = DeviceModel.GetParameter<IAnalogOutputMaxValueLongParameter>();

            var sp = new TwoPointParameterSet(minAnalogOutputProcessValueParameter, maxAnalogOutputProcessValueParameter,
                minAnalogOutputValueParameter, maxAnalogOutputValueParameter)
            { XFactor = minAnalogOutputProcessValueParameter.Factor,
                YFactor = minAnalogOutputValueParameter.Factor,
                MinX = minAnalogOutputProcessValueParameter.Limiter.Min,
                MaxX = minAnalogOutputProcessValueParameter.Limiter.Max,
                MinY = minAnalogOutputValueParameter.Limiter.Min,
                MaxY = minAnalogOutputValueParameter.Limiter.Max
            };
            var stationaryChartDs = new TwoPointStationaryDataSource(sp, false);

            var xAxisConfig = new ChartAxisConfig("Distance", Ralrarex.Common.Utils.Unit.Millimeter, DeviceModel.DistanceMinRangeValue, DeviceModel.DistanceMaxRangeValue);
            var yAxisConfig = new ChartAxisConfig("Output current", minAnalogOutputValueParameter.Unit, minAnalogOutputValueParameter.Limiter.Min, minAnalogOutputValueParameter.Limiter.Max);
            var graphTitle = new ChartTitle("Analog Output Configuration");

            var chartSettingSelector = CreateChartSettingSelector(ChartKeys.AnalogOutputConfiguration);
            _analogOutputConfigChart = AddDeviceDocComponent(_chartAreaFactory.CreateStationaryChartAreaViewModel(graphTitle, xAxisConfig, yAxisConfig, chartSettingSelector));
            // The single line graph has an empty title, and the toolbar is hidden for this chart.
            _analogOutputConfigChart.AddLineGraph(string.Empty, stationaryChartDs, SignalColors.StationaryValueColor);
            _analogOutputConfigChart.IsToolbarVisible = false;
        }

        /// <summary>
        /// Titles the chart "Distance 1" when the device has the double-peak MDC addition,
        /// otherwise "Distance", then appends which SSC uses it as input. Example: with the
        /// addition and SSC 1 active, the title reads "Distance 1 over Time as Input of SSC 1".
        /// </summary>
        private void InitializeDistanceChart()
        {
            var distXAxisDesc = new ChartAxisConfig("Distance", Ralrarex.Common.Utils.Unit.Millimeter, DeviceModel.DistanceMinRangeValue, DeviceModel.DistanceMaxRangeValue);
            var distYAxisDesc = DeviceModel.HasAddition<DoublePeakMDCAddition>() ? "Distance 1" : "Distance";
            if (Ssc1DigOutIsActive)
            {
                distYAxisDesc += " over Time as Input of SSC 1";
            }
            else if (Ssc2DigOutIsActive)
            {
                distYAxisDesc += " over Time as Input of SSC 2";
            }
            var distGraphTitle = new ChartTitle(distYAxisDesc);

            // The axis config built above covers the device distance range in millimetres; it is
            // passed to the factory together with the title and the Distance1 settings key.
            _distanceChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(distGraphTitle, distXAxisDesc, CreateChartSettingSelector(ChartKeys.Distance1)));
        }

        private void InitializeSsc1SwitchCountChart()
        {
            const string countChartGraphTitle = "SSC 1 Switch Counter over Time as Input of SSC 4";
            var ssc1CountChartGraphTitle = new ChartTitle(countChartGraphTitle);
            // 1 and int.MaxValue are passed to the factory as the bar chart's bounds.
            _ssc1SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc1CountChartGraphTitle, 1, int.MaxValue, CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount)));
        }

        private void InitializeSsc2SwitchCountChart()
        {
            const string countChartGraphTitle = "SSC 2 Switch Counter over Time as Input of SSC 4";
            var ssc2CountChartGraphTitle = new ChartTitle(countChartGraphTitle);
            _ssc2SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc2CountChartGraphTitle, 1, int.MaxValue, CreateChartSettingSelector(ChartKeys.Ssc2SwitchCount)));
        }

        private void InitializeSsc1BinaryChart()
        {
            var ssc1BinaryChartGraphTitle = CreateTitleForSscXBinaryChart(1);
            _ssc1BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(ssc1BinaryChartGraphTitle, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        }

        private void InitializeSsc2BinaryChart()
        {
            var ssc2BinaryChartGraphTitle = CreateTitleForSscXBinaryChart(2);
            _ssc2BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(ssc2BinaryChartGraphTitle, CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
        }

        private void InitializeSsc4BinaryChart()
        {
            var ssc4BinaryChartGraphTitle = CreateTitleForSscXBinaryChart(4);
            _ssc4BinaryChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(ssc4BinaryChartGraphTitle, CreateChartSettingSelector(ChartKeys.Ssc4Binary)));
        }

        /// <summary>
        /// Appends a digital output number only when the device has a second digital output: "1"
        /// for view models derived from InputOutput1DocViewModelBase, "2" otherwise. Example: SSC 4
        /// on such a device in an output-1 view gives "SSC 4 State over Time as Digital Output 1";
        /// without a second output the suffix stays empty.
        /// </summary>
        private ChartTitle CreateTitleForSscXBinaryChart(int sscNumber)
        {
            var chartSuffix = string.Empty;
            if (DeviceModel.HasDigitalOutput2())
            {
                chartSuffix = this is InputOutput1DocViewModelBase ? "1" : "2";
            }

            return new ChartTitle($"SSC {sscNumber} State over Time as Digital Output {chartSuffix}");
        }

        /// <summary>
        /// Disposal runs first so the fields are null before the charts are re-created. Graphs and
        /// sliders come after initialization because they write into the new chart instances. The
        /// lock keeps the whole sequence together with respect to other callers.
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
        /// Clears old graphs, then builds an MDC-dependent data source. The measurement signal is
        /// registered for the distance MDC state (Distance1 when the double-peak addition is
        /// present), and the distance parameter for every other assigned state.
        /// </summary>
        private void SetDistanceLineGraphToDistanceChart(INumericSignal measurementValueSignal)
        {
            _distanceChart.ClearGraphs();

            var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();

            var signalDs = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
            var requiredMdcState = DeviceModel.HasAddition<DoublePeakMDCAddition>()
                ? MdcSourceParameter.States.Distance1
                : MdcSourceParameter.States.Distance;
            var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(requiredMdcState);

            signalDs.AddMdcDependentDataSourceSignal(measurementValueSignal, requiredMdcState);
            signalDs.AddMdcDependentDataSourceParameter(distanceParameter, remainingMdcStates);

            _distanceChart.AddGraph("Distance", signalDs, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Uses the same MDC-dependent scheme as the distance graph: the measurement signal for
        /// requiredState and the switch-count parameter for remainingMdcStates. ClearGraphs runs
        /// before SetGraph, so the chart ends up holding only this graph.
        /// </summary>
        private void SetSscXBarLineGraphToCountChart(IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm, ILongParameter sscXCountParameter,
            System.Collections.Generic.IEnumerable<Enum> remainingMdcStates, Enum requiredState, string graphTitle, INumericSignal measurementValueSignal)
        {
            barOverTimeChartAreaVm.ClearGraphs();

            var signalDs = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
            signalDs.AddMdcDependentDataSourceSignal(measurementValueSignal, requiredState);
            signalDs.AddMdcDependentDataSourceParameter(sscXCountParameter, remainingMdcStates);

            barOverTimeChartAreaVm.SetGraph(graphTitle, signalDs, SignalColors.StationaryValueColor);
        }

        /// <summary>
        /// Adds a horizontal slider pair for the process value range and a vertical pair for the
        /// output value range. Each pair is kept within the chart range and is not limited by the
        /// other slider. Returns early when the device has no analog output configuration chart.
        /// </summary>
        private void SetChartSliderToAnalogOutputChart()
        {
            if (_analogOutputConfigChart == null)
            {
                return;
            }

            var minAnalogOutputProcessValueParameter = DeviceModel.GetParameter<IAnalogOutputMinProcessValueParameter>();
            var maxAnalogOutputProcessValueParameter = DeviceModel.GetParameter<IAnalogOutputMaxProcessValueParameter>();
            _analogOutputConfigChart.AddRangeSlider(new Visuals.ChartArea.Charts.Sliders.ChartRangeSliderConfig
            {
                Orientation = Visuals.ChartArea.Charts.Sliders.SliderOrientation.Horizontal,
                KeepSliderInChartRange = true,
                ParameterLowerSlider = minAnalogOutputProcessValueParameter,
                ParameterUpperSlider = maxAnalogOutputProcessValueParameter,
                IsReadOnly = IsMonitoringDoc,
                IsLimitationByOtherSliderEnabled = false
            });

            var minAnalogOutputValueParameter = DeviceModel.GetParameter<IAnalogOutputMinValueLongParameter>();
            var maxAnalogOutputValueParameter = DeviceModel.GetParameter<IAnalogOutputMaxValueLongParameter>();
            _analogOutputConfigChart.AddRangeSlider(new Visuals.ChartArea.Charts.Sliders.ChartRangeSliderConfig
            {
                Orientation = Visuals.ChartArea.Charts.Sliders.SliderOrientation.Vertical,
                KeepSliderInChartRange = true,
                ParameterLowerSlider = minAnalogOutputValueParameter,
                ParameterUpperSlider = maxAnalogOutputValueParameter,
                IsReadOnly = IsMonitoringDoc,
                IsLimitationByOtherSliderEnabled = false
            });
        }

        /// <summary>
        /// Both handlers share one path, so a change to either parameter re-evaluates the whole
        /// chart layout.
        /// </summary>
        private void OutputModeParameterValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateActiveChartsIfNecessary();
        }

        private void Ssc4SourceSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateActiveChartsIfNecessary();
        }

        /// <summary>
        /// Rebuilds only on a mismatch, then calls the base ActivateContent rather than the
        /// override. That way the handlers are not detached and reattached from inside their own
        /// event, and the mismatch check is not repeated.
        /// </summary>
        private void UpdateActiveChartsIfNecessary()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                base.ActivateContent();
            }
        }

        /// <summary>
        /// Casts with "as", so a chart that lacks IHaveTimeControls is passed to ChartUtils as
        /// null; the XAxisMaxRange option is passed on unchanged.
        /// </summary>
        private static void BindFunctionOfTimeControlsReciprocal(IChartAreaViewModel firstChart, IChartAreaViewModel secondChart)
        {
            ChartUtils.BindFunctionOfTimeControlsReciprocal(firstChart as IHaveTimeControls, secondChart as IHaveTimeControls, TimeControls.XAxisMaxRange);
        }

        /// <summary>
        /// Wraps the SSC state signal in a binary data source and sets it as the chart's graph in
        /// the alert color.
        /// </summary>
        private static void SetSscXBinaryLineGraphToBinaryChart(IBinaryLineOverTimeChartAreaViewModel binaryChart, string title,
                            IStateSignal signal)
        {
            var signalDs = new BinaryOverTimeSignalDataSource(signal);
            binaryChart.SetGraph(title, signalDs, SignalColors.AlertColor);
        }
    }
}
