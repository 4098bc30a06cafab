/*
 * Builds the charts of a data-acquisition document for an OTxxx device from two device parameters:
 * the MDC source parameter and the SSC 4 source selection parameter. The *ShouldBeActive
 * properties read those parameters to decide which charts are wanted, and the *IsActive properties
 * report which chart fields are currently built. InitializeDeviceDocComponents creates the wanted
 * charts. AddValueOverTimeGraphsToCharts and AddChartSlidersToCharts then fill them with graphs
 * and set-point sliders. Whenever activation or a parameter ValueChanged event finds a mismatch
 * between wanted and built charts, UpdateActiveCharts tears everything down and rebuilds it in a
 * fixed order under a lock.
 */
using Autofac;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases
{
    /// <summary>
    /// Derived documents supply the rest of the DeviceDocBaseViewModel behaviour and set
    /// IsMonitoringDoc to choose which tabbed document they belong to.
    /// </summary>
    public abstract class DataAcquisitionDocViewModelBase : DeviceDocBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        /// Lower and upper value passed to every switch-counter bar chart the factory creates.
        /// </summary>
        private const double SscCountMinRangeValue = 1;
        private const double SscCountMaxRangeValue = 32000;

        /// <summary>
        /// Held by UpdateActiveCharts so that a dispose and rebuild cycle runs as one unit and two
        /// rebuilds cannot interleave on the chart fields.
        /// </summary>
        private readonly object _chartInstancesLock = new object();
        private readonly Ralrarex.Visuals.ChartArea.IChartAreaFactory _chartAreaFactory;

        /// <summary>
        /// Null when the device model has no MDC source parameter; every chart decision treats a
        /// null here as "not active", except for the distance chart.
        /// </summary>
        private Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.IMdcSourceParameter _mdcSourceParameter;
        /// <summary>
        /// Null when the device has no SSC 4 source selection; it only matters while the SSC 4
        /// chart is built.
        /// </summary>
        private Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc.ISsc4SourceSelectionParameter _ssc4SourceSelectionParameter;

        /// <summary>
        /// A null chart field means that chart is not built; the *IsActive properties and the
        /// mismatch checks rely on this, which is why DisposeDeviceDocComponents nulls them.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _distanceChart;
        private ILineOverTimeChartAreaViewModel _qualityValueChart;
        private IBarOverTimeChartAreaViewModel _ssc1SwitchCountChart;
        private IBarOverTimeChartAreaViewModel _ssc2SwitchCountChart;
        private IBarOverTimeChartAreaViewModel _ssc3SwitchCountChart;
        private IBarOverTimeChartAreaViewModel _ssc4SwitchCountChart;
        /// <summary>
        /// False selects the parametrization tabbed document as owner in IsAssociatedWithItem, true
        /// selects the monitoring one.
        /// </summary>
        protected bool IsMonitoringDoc = false;
        protected DataAcquisitionDocViewModelBase(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.IDeviceModelManager deviceModelManager, Ralrarex.Visuals.ChartArea.IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.DataAcquisition;

        /// <summary>
        /// False when there is no MDC source parameter.
        /// </summary>
        private bool QualityValueChartShouldBeActive => (_mdcSourceParameter?.IsQualityValueActive() ?? false);

        /// <summary>
        /// The lifted negation makes the first term true when the MDC parameter is null: null
        /// becomes false through ??, and the outer ! turns it into true. With a parameter present,
        /// the first term equals IsDistanceActive(). The chart is also wanted when SSC 1 or SSC 2
        /// is wanted and no SSC 4 chart is built, because distance is then their slider input.
        /// </summary>
        private bool DistanceChartShouldBeActive => !(!_mdcSourceParameter?.IsDistanceActive() ?? false)
                                                    || (Ssc1SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive)
                                                    || (Ssc2SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive);


        /// <summary>
        /// SSC 1 and SSC 2 are also wanted as inputs of SSC 4, but only once the SSC 4 chart field
        /// is set, so these results depend on build order.
        /// </summary>
        private bool Ssc1SwitchCountChartShouldBeActive => (_mdcSourceParameter?.IsSsc1Active() ?? false) || (Ssc4SwitchCountChartIsActive && (_ssc4SourceSelectionParameter?.IsSsc1SwitchCounterActive() ?? false));
        private bool Ssc2SwitchCountChartShouldBeActive => (_mdcSourceParameter?.IsSsc2Active() ?? false) || (Ssc4SwitchCountChartIsActive && (_ssc4SourceSelectionParameter?.IsSsc2SwitchCounterActive() ?? false));
        /// <summary>
        /// SSC 3 and SSC 4 depend only on the MDC parameter and are false without it.
        /// </summary>
        private bool Ssc3SwitchCountShouldBeActive => (_mdcSourceParameter?.IsSsc3Active() ?? false);
        private bool Ssc4SwitchCountChartShouldBeActive => (_mdcSourceParameter?.IsSsc4Active() ?? false);

        /// <summary>
        /// These report built state, not desired state; they flip back to false only when
        /// DisposeDeviceDocComponents nulls the fields.
        /// </summary>
        private bool QualityChartIsActive => !(_qualityValueChart is null);
        private bool DistanceChartIsActive => !(_distanceChart is null);
        private bool Ssc1SwitchCountChartIsActive => !(_ssc1SwitchCountChart is null);
        private bool Ssc2SwitchCountChartIsActive => !(_ssc2SwitchCountChart is null);
        private bool Ssc3SwitchCountChartIsActive => !(_ssc3SwitchCountChart is null);
        private bool Ssc4SwitchCountChartIsActive => !(_ssc4SwitchCountChart is null);

        public override int SortingIndex => 0;

        /// <summary>
        /// Owner matching is decided by the concrete tabbed document type.
        /// </summary>
        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            if (!IsMonitoringDoc)
            {
                return item is Parametrization.ParametrizationTabbedDocViewModel;
            }
            return item is Monitoring.MonitoringTabbedDocViewModel;
        }

        protected override void ActivateContent()
        {
            // Rebuilds only when wanted and built charts disagree in either direction, so repeated
            // activation with unchanged parameters keeps the existing charts.
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
            }

            if (!(_mdcSourceParameter is null))
            {
                // Removing before adding leaves exactly one handler attached even if
                // ActivateContent runs several times without a deactivation in between.
                _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
                _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;
            }

            if (!(_ssc4SourceSelectionParameter is null))
            {
                _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
                _ssc4SourceSelectionParameter.ValueChanged += Ssc4SourceSelectionParameter_ValueChanged;
            }

            base.ActivateContent();
        }

        protected override void DeactivateContent()
        {
            // Handlers are detached after the base deactivation and only while a device model is
            // present.
            base.DeactivateContent();

            if (!(DeviceModel is null) && !(_mdcSourceParameter is null))
            {
                _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            }

            if (!(DeviceModel is null) && !(_ssc4SourceSelectionParameter is null))
            {
                _ssc4SourceSelectionParameter.ValueChanged -= Ssc4SourceSelectionParameter_ValueChanged;
            }
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Must run first: it re-reads both parameters, and all *ShouldBeActive checks below
            // read the fields it sets.
            InitializeEssentialParameters();
            var chartAreas = new List<IChartAreaViewModel>();

            // SSC 4 is built first so that Ssc4SwitchCountChartIsActive is already true when SSC 1
            // and SSC 2 are evaluated and titled as its inputs.
            if (Ssc4SwitchCountChartShouldBeActive)
            {
                InitializeSsc4SwitchCountChart();
                chartAreas.Add(_ssc4SwitchCountChart);
            }

            // At most one of SSC 1, SSC 2 and SSC 3 is built per pass, with SSC 1 taking
            // precedence over SSC 2 and SSC 2 over SSC 3.
            if (Ssc1SwitchCountChartShouldBeActive)
            {
                InitializeSsc1SwitchCountChart();
                chartAreas.Add(_ssc1SwitchCountChart);
            }
            else if (Ssc2SwitchCountChartShouldBeActive)
            {
                InitializeSsc2SwitchCountChart();
                chartAreas.Add(_ssc2SwitchCountChart);
            }
            else if (Ssc3SwitchCountShouldBeActive)
            {
                InitializeSsc3SwitchCountChart();
                chartAreas.Add(_ssc3SwitchCountChart);
            }

            // Built after the SSC 1 or SSC 2 chart so that InitializeDistanceChart can see that
            // chart and add the "as Input of" suffix to its title.
            if (DistanceChartShouldBeActive)
            {
                InitializeDistanceChart();
                chartAreas.Add(_distanceChart);
            }

            if (QualityValueChartShouldBeActive)
            {
                InitializeQualityValueChart();
                chartAreas.Add(_qualityValueChart);
            }

            // Time controls are linked both ways only when exactly two charts exist; with one
            // chart, or with three or more, each chart keeps its own controls.
            if (chartAreas.Count == 2)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(chartAreas[0] as IHaveTimeControls,
                                                                chartAreas[1] as IHaveTimeControls,
                                                                Visuals.ChartArea.TimeControls.XAxisMaxRange);
            }
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            // Fetched once and handed to every switch-counter graph as the signal shown in its own
            // MDC state.
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();

            if (DistanceChartIsActive)
            {
                SetDistanceLineGraphToDistanceChart();
            }

            if (Ssc1SwitchCountChartIsActive)
            {
                var sscXCountParameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
                // All MDC states assigned apart from SSC 1; in those states the graph draws the
                // count parameter instead of the live signal.
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc1);
                // SSC 1, SSC 2 and SSC 3 graphs are mutually exclusive here, matching the build
                // order in InitializeDeviceDocComponents.
                SetSscXBarLineGraphToCountChart(_ssc1SwitchCountChart, sscXCountParameter, remainingMdcStates, MdcSourceParameter.States.Ssc1, "SSC 1", measurementValueSignal);
            }
            else if (Ssc2SwitchCountChartIsActive)
            {
                var sscXCountParameter = DeviceModel.GetParameter<Ssc2SwitchCountParameter>();
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc2);
                SetSscXBarLineGraphToCountChart(_ssc2SwitchCountChart, sscXCountParameter, remainingMdcStates, MdcSourceParameter.States.Ssc2, "SSC 2", measurementValueSignal);
            }
            else if (Ssc3SwitchCountChartIsActive)
            {
                var sscXCountParameter = DeviceModel.GetParameter<Ssc3SwitchCountParameter>();
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc3SwitchCounter);
                SetSscXBarLineGraphToCountChart(_ssc3SwitchCountChart, sscXCountParameter, remainingMdcStates, MdcSourceParameter.States.Ssc3SwitchCounter, "SSC 3", measurementValueSignal);
            }

            // SSC 4 is handled outside the chain because its chart can coexist with the SSC 1 or
            // SSC 2 chart it takes input from.
            if (Ssc4SwitchCountChartIsActive)
            {
                var sscXCountParameter = DeviceModel.GetParameter<Ssc4SwitchCountParameter>();
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Ssc4);
                SetSscXBarLineGraphToCountChart(_ssc4SwitchCountChart, sscXCountParameter, remainingMdcStates, MdcSourceParameter.States.Ssc4, "SSC 4", measurementValueSignal);
            }

            if (QualityChartIsActive)
            {
                SetQualityValueLineGraphToQualityValueChart();
            }
        }

        protected override void AddChartSlidersToCharts()
        {
            // Without SSC 4, the SSC 1 or SSC 2 set points are drawn on the distance chart.
            // DistanceChartShouldBeActive contains this same condition, so the distance chart was
            // built together with the counter chart.
            if (Ssc1SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive)
            {
                var setPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                // Set point 2 is optional for SSC 1 and is passed as null when the device lacks
                // it.
                var setPoint2Parameter = DeviceModel.HasParameter<Ssc1SetPoint2Parameter>() ? DeviceModel.GetParameter<Ssc1SetPoint2Parameter>() : null;
                var switchModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
                var polarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();

                _distanceChart.SetChartSliderToChart(setPoint1Parameter, setPoint2Parameter, switchModeParameter, polarityParameter, true);
            }
            else if (Ssc2SwitchCountChartIsActive && !Ssc4SwitchCountChartIsActive)
            {
                var setPoint1Parameter = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();
                var setPoint2Parameter = DeviceModel.HasParameter<Ssc2SetPoint2Parameter>() ? DeviceModel.GetParameter<Ssc2SetPoint2Parameter>() : null;
                var switchModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
                var polarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();

                _distanceChart.SetChartSliderToChart(setPoint1Parameter, setPoint2Parameter, switchModeParameter, polarityParameter, true);
            }

            // With SSC 4 built, its set points, mode and polarity go onto whichever of the SSC 1
            // and SSC 2 counter charts feeds it, with the last argument false instead of true.
            if (Ssc4SwitchCountChartIsActive)
            {
                var setPoint1Parameter = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
                var setPoint2Parameter = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
                var switchModeParameter = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
                var polarityParameter = DeviceModel.GetParameter<Ssc4PolarityParameter>();

                if (Ssc1SwitchCountChartIsActive)
                {
                    _ssc1SwitchCountChart.SetChartSliderToChart(setPoint1Parameter, setPoint2Parameter, switchModeParameter, polarityParameter, false);
                }
                if (Ssc2SwitchCountChartIsActive)
                {
                    _ssc2SwitchCountChart.SetChartSliderToChart(setPoint1Parameter, setPoint2Parameter, switchModeParameter, polarityParameter, false);
                }
            }

            if (QualityChartIsActive)
            {
                // Read-only horizontal line at the quality bit threshold, with the area below it
                // filled.
                var qualityLowerSetPointSliderConfig = new ChartSliderConfig
                {
                    Orientation = SliderOrientation.Horizontal,
                    Parameter = DeviceModel.GetParameter<IQualityBitThresholdLongParameter>(),
                    IsReadOnly = true,
                    IsBackgroundLowerFilled = true
                };

                _qualityValueChart?.AddSlider(qualityLowerSetPointSliderConfig);
            }
        }

        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();
            // Nulling makes every *IsActive property false, so the next
            // InitializeDeviceDocComponents starts from an empty set.
            _distanceChart = null;
            _qualityValueChart = null;
            _ssc1SwitchCountChart = null;
            _ssc2SwitchCountChart = null;
            _ssc3SwitchCountChart = null;
            _ssc4SwitchCountChart = null;
        }

        private void InitializeEssentialParameters()
        {
            // Detaches from the previous parameter instances before the fields are replaced, so a
            // parameter from an earlier device model no longer triggers rebuilds here.
            _mdcSourceParameter?.UnsubscribeValueChanged(MdcSourceParameter_ValueChanged);
            _ssc4SourceSelectionParameter?.UnsubscribeValueChanged(Ssc4SourceSelectionParameter_ValueChanged);

            _mdcSourceParameter = null;
            _ssc4SourceSelectionParameter = null;

            // Each parameter is optional; when it is absent, its field stays null.
            if (DeviceModel.HasParameter<IMdcSourceParameter>())
            {
                _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
                _mdcSourceParameter.SubscribeValueChanged(MdcSourceParameter_ValueChanged);
                // Refreshes the value before the chart decisions read it, so the first build
                // reflects the device's current MDC selection.
                _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
            }

            if (DeviceModel.HasParameter<ISsc4SourceSelectionParameter>())
            {
                _ssc4SourceSelectionParameter = DeviceModel.GetParameter<ISsc4SourceSelectionParameter>();
                _ssc4SourceSelectionParameter.SubscribeValueChanged(Ssc4SourceSelectionParameter_ValueChanged);
                _ssc4SourceSelectionParameter.UpdateIfDynamicOrNotInSync();
            }
        }

        /// <summary>
        /// True when any wanted chart has no built instance.
        /// </summary>
        private bool ChartIsActiveButNotInitialized()
        {
            return (Ssc1SwitchCountChartShouldBeActive && !Ssc1SwitchCountChartIsActive)
                   || (Ssc2SwitchCountChartShouldBeActive && !Ssc2SwitchCountChartIsActive)
                   || (Ssc4SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive)
                   || (Ssc3SwitchCountShouldBeActive && !Ssc3SwitchCountChartIsActive)

                   || (DistanceChartShouldBeActive && !DistanceChartIsActive)
                   || (QualityValueChartShouldBeActive && !QualityChartIsActive);
        }

        /// <summary>
        /// True when any built chart is no longer wanted. Together with the previous check, this
        /// covers every mismatch that requires a rebuild.
        /// </summary>
        private bool ChartIsNotActiveButInitialized()
        {
            return (!Ssc1SwitchCountChartShouldBeActive && Ssc1SwitchCountChartIsActive)
                   || (!Ssc2SwitchCountChartShouldBeActive && Ssc2SwitchCountChartIsActive)
                   || (!Ssc4SwitchCountChartShouldBeActive && Ssc4SwitchCountChartIsActive)
                   || (!Ssc3SwitchCountShouldBeActive && Ssc3SwitchCountChartIsActive)

                   || (!DistanceChartShouldBeActive && DistanceChartIsActive)
                   || (!QualityValueChartShouldBeActive && QualityChartIsActive);
        }

        private void InitializeDistanceChart()
        {
            (var minRange, var maxRange) = DeviceModel.GetDistanceRange();

            // The axis range comes from the device's distance range, with no unit attached.
            var distanceChartXAxisConfig = new ChartAxisConfig("Distance",
                                                               Common.Utils.Unit.None,
                                                               minRange,
                                                               maxRange);

            var distanceChartTitle = "Distance over Time";

            // SSC 1 wins over SSC 2 here, in line with the precedence of the build chain.
            if (Ssc1SwitchCountChartIsActive)
            {
                distanceChartTitle += " as Input of SSC 1";
            }
            else if (Ssc2SwitchCountChartIsActive)
            {
                distanceChartTitle += " as Input of SSC 2";
            }

            var distanceChartTitleViewModel = new ChartTitle(distanceChartTitle);

            // Registered through AddDeviceDocComponent so the base class owns it and disposes it
            // in DisposeDeviceDocComponents.
            _distanceChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(distanceChartTitleViewModel,
                                                                                                          distanceChartXAxisConfig,
                                                                                                          CreateChartSettingSelector(ChartKeys.Distance)));
        }

        private void InitializeQualityValueChart()
        {
            // The axis is configured from the quality value parameter itself rather than from
            // fixed bounds.
            var qualityValueChartXAxisConfig = new ChartAxisConfig(DeviceModel.GetParameter<IQualityValueLongParameter>());
            var qualityValueChartTitleViewModel = new ChartTitle("Quality Value over Time as Input of Quality Bit");

            _qualityValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(qualityValueChartTitleViewModel,
                                                                                                              qualityValueChartXAxisConfig,
                                                                                                              CreateChartSettingSelector(ChartKeys.QualityValue)));
        }

        private void InitializeSsc1SwitchCountChart()
        {
            var ssc1SwitchCountChartTitle = "SSC 1 Switch Counter over Time";

            // The field is already set only because InitializeDeviceDocComponents builds SSC 4
            // before SSC 1.
            if (Ssc4SwitchCountChartIsActive)
            {
                ssc1SwitchCountChartTitle += " as Input of SSC 4";
            }

            var ssc1SwitchCountChartTitleViewModel = new ChartTitle(ssc1SwitchCountChartTitle);

            // Every counter chart uses the same 1 to 32000 range.
            _ssc1SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc1SwitchCountChartTitleViewModel,
                                                                                                                SscCountMinRangeValue,
                                                                                                                SscCountMaxRangeValue,
                                                                                                                CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount)));
        }

        private void InitializeSsc2SwitchCountChart()
        {
            var ssc2SwitchCountChartTitle = "SSC 2 Switch Counter over Time";

            // As for SSC 1, the suffix relies on the SSC 4 chart having been built first.
            if (Ssc4SwitchCountChartIsActive)
            {
                ssc2SwitchCountChartTitle += " as Input of SSC 4";
            }

            var ssc2SwitchCountChartTitleViewModel = new ChartTitle(ssc2SwitchCountChartTitle);

            _ssc2SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc2SwitchCountChartTitleViewModel,
                                                                                                                SscCountMinRangeValue,
                                                                                                                SscCountMaxRangeValue,
                                                                                                                CreateChartSettingSelector(ChartKeys.Ssc2SwitchCount)));
        }

        private void InitializeSsc3SwitchCountChart()
        {
            var ssc3SwitchCountChartTitle = "SSC 3 Switch Counter over Time";
            var ssc3SwitchCountChartTitleViewModel = new ChartTitle(ssc3SwitchCountChartTitle);

            _ssc3SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc3SwitchCountChartTitleViewModel,
                                                                                                                SscCountMinRangeValue,
                                                                                                                SscCountMaxRangeValue,
                                                                                                                CreateChartSettingSelector(ChartKeys.Ssc3SwitchCount)));
        }

        private void InitializeSsc4SwitchCountChart()
        {
            var ssc4SwitchCountChartTitle = "SSC 4 Switch Counter over Time";
            var ssc4SwitchCountChartTitleViewModel = new ChartTitle(ssc4SwitchCountChartTitle);

            // The SSC 4 chart gets no suffix, since it is never shown as the input of another
            // chart.
            _ssc4SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc4SwitchCountChartTitleViewModel,
                                                                                                                SscCountMinRangeValue,
                                                                                                                SscCountMaxRangeValue,
                                                                                                                CreateChartSettingSelector(ChartKeys.Ssc4SwitchCount)));
        }

        private void UpdateActiveCharts()
        {
            // The order matters: the old charts are cleared, the parameters are re-read and the
            // charts rebuilt, and only then are graphs and sliders added, because those steps
            // dereference the new chart fields.
            lock (_chartInstancesLock)
            {
                DisposeDeviceDocComponents();
                InitializeDeviceDocComponents();

                AddValueOverTimeGraphsToCharts();
                AddStateOverTimeGraphsToCharts();
                AddChartSlidersToCharts();
            }
        }

        private void SetDistanceLineGraphToDistanceChart()
        {
            _distanceChart.ClearGraphs();

            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            // Without an MDC parameter, the distance graph simply plots the measurement signal.
            IOverTimeDataSource dataSource = new NumericSignalOverTimeDataSource(measurementValueSignal);

            // With MDC, the graph shows the live signal while the MDC is in the Measurement state
            // and the distance parameter in every other assigned state.
            if (DeviceModel.HasParameter<MdcSourceParameter>())
            {
                var mdcParameter = DeviceModel.GetParameter<MdcSourceParameter>();
                var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();

                dataSource = new NumericMdcDependentOverTimeDataSource(mdcParameter);
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Measurement);
                ((NumericMdcDependentOverTimeDataSource)dataSource).AddMdcDependentDataSourceSignal(measurementValueSignal, MdcSourceParameter.States.Measurement);
                ((NumericMdcDependentOverTimeDataSource)dataSource).AddMdcDependentDataSourceParameter(distanceParameter, remainingMdcStates);
            }

            _distanceChart.AddGraph("Distance", dataSource, SignalColors.OverTimeValueColor);
        }

        private void SetQualityValueLineGraphToQualityValueChart()
        {
            _qualityValueChart.ClearGraphs();

            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var qualityValueParameter = DeviceModel.GetParameter<QualityValueLongParameter>();
            // Without MDC, the quality graph plots the quality value parameter alone.
            IOverTimeDataSource dataSource = new NumericOverTimeParameterDataSource(qualityValueParameter);

            if (DeviceModel.HasParameter<MdcSourceParameter>())
            {
                // With MDC, the measurement signal is used in the MeasurementWithQuality state and
                // the quality value parameter in the other assigned states.
                dataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
                var remainingMdcStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.MeasurementWithQuality);

                ((NumericMdcDependentOverTimeDataSource)dataSource).AddMdcDependentDataSourceSignal(measurementValueSignal, MdcSourceParameter.States.MeasurementWithQuality);
                ((NumericMdcDependentOverTimeDataSource)dataSource).AddMdcDependentDataSourceParameter(qualityValueParameter, remainingMdcStates);
            }

            _qualityValueChart.AddGraph("Quality value", dataSource, SignalColors.OverTimeValueColor);
        }

        private void SetSscXBarLineGraphToCountChart(IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm,
                                                     INumericParameter sscXCountParameter,
                                                     IEnumerable<Enum> remainingMdcStates,
                                                     Enum requiredState,
                                                     string graphTitle,
                                                     INumericSignal measurementValueSignal)
        {
            // Cleared first so that a repeated call leaves one graph, not a duplicate.
            barOverTimeChartAreaVm.ClearGraphs();

            // Without an MDC parameter there is no state to split on, so the chart stays empty.
            if (_mdcSourceParameter is null)
            {
                return;
            }

            // The counter chart shows the measurement signal only in requiredState and the count
            // parameter in remainingMdcStates.
            var mdcSourceOverTimeDataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
            mdcSourceOverTimeDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, requiredState);
            mdcSourceOverTimeDataSource.AddMdcDependentDataSourceParameter(sscXCountParameter, remainingMdcStates);

            // SetGraph replaces the bar chart's graph rather than adding another one.
            barOverTimeChartAreaVm.SetGraph(graphTitle, mdcSourceOverTimeDataSource, SignalColors.StationaryValueColor);
        }

        /// <summary>
        /// A change of SSC 4 source can add or drop the SSC 1 or SSC 2 input chart.
        /// </summary>
        private void Ssc4SourceSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateActiveChartsIfNecessary();
        }

        /// <summary>
        /// A change of MDC source can change every chart decision.
        /// </summary>
        private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateActiveChartsIfNecessary();
        }

        private void UpdateActiveChartsIfNecessary()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                // The base activation is called directly so that this override's mismatch check
                // and handler re-subscription are not repeated from inside a handler.
                base.ActivateContent();
            }
        }
    }
}
