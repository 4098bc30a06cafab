/*
 * Builds and maintains the over-time charts of an O200 data acquisition document, choosing which
 * charts exist from the current state of the MDC source parameter and from which value parameters
 * the device model holds. InitializeDeviceDocComponents creates the chart view models.
 * AddValueOverTimeGraphsToCharts attaches data sources to each chart that exists, and
 * AddChartSlidersToCharts adds read-only threshold and set-point sliders. UpdateActiveCharts
 * disposes the old charts and then runs these steps, with the state graphs, in a fixed order under
 * a lock. A chart counts as active exactly when its field is non-null, so these fields are the
 * shared state read by the ...IsActive properties, the chart titles and the rebuild checks.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.O200.Docs.Helper;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System;
using System.Collections.Generic;
using static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc.MdcSourceParameter;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Bases
{
    /// <summary>
    /// Abstract view model whose chart set follows the MDC source state; ActivateContent and the
    /// ValueChanged handler rebuild the charts only when the wanted set and the existing set
    /// differ.
    /// </summary>
    public abstract class DataAcquisitionDocViewModelBase : DeviceDocBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// Factory used by every Initialize...Chart method to create the chart area view models.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Each chart field below stays null until its Initialize method runs and is reset to null
        /// by DisposeDeviceDocComponents; null means the chart is not shown.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _attenuationChart;
        private ILineOverTimeChartAreaViewModel _intensityChart;
        /// <summary>
        /// Assigned by InitializeMdcParameter and never cleared; every ...ShouldBeActive property
        /// dereferences it, so it must be assigned before any of them is read.
        /// </summary>
        private IMdcSourceParameter _mdcSourceParameter;
        private ILineOverTimeChartAreaViewModel _qualityChart;
        private IBarOverTimeChartAreaViewModel _ssc1SwitchCountChart;
        private IBarOverTimeChartAreaViewModel _ssc4SwitchCountChart;

        /// <summary>
        /// Chooses the tabbed document type in IsAssociatedWithItem: monitoring when true,
        /// parametrization otherwise.
        /// </summary>
        protected bool IsMonitoringDoc;

        private ILineOverTimeChartAreaViewModel _distanceChart;
        /// <summary>
        /// Serializes UpdateActiveCharts so a dispose-and-rebuild cycle can't interleave with
        /// another one.
        /// </summary>
        private readonly object _chartInstancesLock = new object();

        protected DataAcquisitionDocViewModelBase(
            IDeviceModelManager deviceModelManager,
            IChartAreaFactory chartAreaFactory
            ) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.DataAcquisition;

        /// <summary>
        /// Also true when the SSC 1 count chart already exists, because intensity is then shown as
        /// the input of SSC 1. This reads the chart field, so the result depends on whether the SSC
        /// 1 chart was initialized first.
        /// </summary>
        private bool IntensityChartShouldBeActive => DeviceModel.HasParameter<IIntensityValueParameter>() &&
                                             (_mdcSourceParameter.IsIntensityValueActive() || Ssc1SwitchCountChartIsActive);

        /// <summary>
        /// Same rule as intensity: the attenuation chart is wanted either for its own MDC state or
        /// as the input of an existing SSC 1 count chart, and only if the device has the parameter.
        /// </summary>
        private bool AttenuationChartShouldBeActive => DeviceModel.HasParameter<IAttenuationValueParameter>() &&
                                               (_mdcSourceParameter.IsAttenuationValueActive() || Ssc1SwitchCountChartIsActive);

        private bool MeasurementChartShouldBeActive => _mdcSourceParameter.IsDistanceActive();

        private bool Ssc1SwitchCountChartShouldBeActive => _mdcSourceParameter.IsSsc1Active();

        private bool Ssc4SwitchCountChartShouldBeActive => _mdcSourceParameter.IsSsc4Active();

        private bool QualityChartShouldBeActive => _mdcSourceParameter.IsQualityValueActive();

        /// <summary>
        /// The ...IsActive properties report what exists now, while the ...ShouldBeActive
        /// properties report what the MDC state asks for; the two mismatch checks compare these
        /// pairs.
        /// </summary>
        private bool IntensityChartIsActive => _intensityChart != null;

        private bool AttenuationChartIsActive => _attenuationChart != null;

        private bool Ssc1SwitchCountChartIsActive => _ssc1SwitchCountChart != null;

        private bool Ssc4SwitchCountChartIsActive => _ssc4SwitchCountChart != null;

        private bool QualityChartIsActive => _qualityChart != null;

        private bool MeasurementValueChartIsActive => _distanceChart != null;

        /// <summary>
        /// Upper bound of the SSC 4 bar chart axis, taken from the parameter's limiter; the lower
        /// bound is fixed at 1.
        /// </summary>
        public double Ssc4CountMaxRangeValue => DeviceModel.GetParameter<Ssc4SwitchCountParameter>().Limiter.Max;

        public double Ssc4CountMinRangeValue => 1;

        /// <summary>
        /// Upper bound of the SSC 1 bar chart axis, taken from the SSC 1 switch count limiter, with
        /// a fixed lower bound of 1.
        /// </summary>
        public double Ssc1CountMaxRangeValue => DeviceModel.GetParameter<Ssc1SwitchCountParameter>().Limiter.Max;

        public double Ssc1CountMinRangeValue => 1;

        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc ? item is Monitoring.MonitoringTabbedDocViewModel : item is Parametrization.ParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// Rebuilds the charts first if the MDC state and the existing charts disagree, then
        /// re-registers the change handler. This requires _mdcSourceParameter to be assigned
        /// already, because both checks read it.
        /// </summary>
        protected override void ActivateContent()
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
            }

            // Removing the handler before adding it keeps a single subscription when the document
            // is activated more than once.
            _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            _mdcSourceParameter.ValueChanged += MdcSourceParameter_ValueChanged;

            base.ActivateContent();
        }

        /// <summary>
        /// Detaches the MDC change handler so that state changes made while the document is
        /// inactive don't trigger chart rebuilds.
        /// </summary>
        protected override void DeactivateContent()
        {
            base.DeactivateContent();

            // Guards the case where deactivation runs before InitializeMdcParameter has assigned
            // the field.
            if (_mdcSourceParameter != null)
            {
                _mdcSourceParameter.ValueChanged -= MdcSourceParameter_ValueChanged;
            }

        }

        /// <summary>
        /// Adds data sources only to charts whose fields are non-null. The two flags below test for
        /// the concrete attenuation and intensity parameter types and decide which MDC states the
        /// count charts map to the count parameter.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var attenuationIsActive = DeviceModel.HasParameter<AttenuationValueParameter>();
            var intensityIsActive = DeviceModel.HasParameter<IntensityValueParameter>();

            if (AttenuationChartIsActive)
            {
                SetAttenuationValueGraphToAttenuationGraph();
            }

            if (IntensityChartIsActive)
            {
                SetIntensityValueGraphToAttenuationGraph();
            }

            if (QualityChartIsActive)
            {
                SetQualityValueGraphToAttenuationGraph();
            }

            if (MeasurementValueChartIsActive)
            {
                SetMeasurementValueSource();
            }

            // The SSC 1 chart plots the measurement signal while the MDC is in the Ssc1 state and
            // the count parameter in the listed remaining states. Intensity and attenuation are
            // added to that list only if the device has those parameters.
            if (Ssc1SwitchCountChartIsActive)
            {
                var ssc1SwitchCountParameter = DeviceModel.GetParameter<Ssc1SwitchCountParameter>();
                var remainingStatesForSsc1Graph= new List<Enum> { States.QualityValue, States.Ssc4 };

                if (intensityIsActive)
                    remainingStatesForSsc1Graph.Add(States.IntensityValue);

                if (attenuationIsActive)
                    remainingStatesForSsc1Graph.Add(States.AttenuationValue);

                SetSscXBarLineGraphToCountChart(_ssc1SwitchCountChart, ssc1SwitchCountParameter, remainingStatesForSsc1Graph, States.Ssc1, "SSC 1", measurementValueSignal);
            }

            // For SSC 4, the remaining states include Ssc1 instead of Ssc4. In SSC 4 mode the SSC
            // 1 chart also exists, so the SSC 1 block above has already run.
            if (Ssc4SwitchCountChartIsActive)
            {
                var ssc4SwitchCountParameter = DeviceModel.GetParameter<Ssc4SwitchCountParameter>();
                var remainingStatesForSsc4= new List<Enum> { States.QualityValue, States.Ssc1 };

                if (intensityIsActive)
                    remainingStatesForSsc4.Add(States.IntensityValue);

                if(attenuationIsActive)
                    remainingStatesForSsc4.Add(States.AttenuationValue);

                SetSscXBarLineGraphToCountChart(_ssc4SwitchCountChart, ssc4SwitchCountParameter, remainingStatesForSsc4, States.Ssc4,  "SSC 4", measurementValueSignal);
                // Runs after the SSC 1 block, so the last graph set on the SSC 1 chart in SSC 4
                // mode is the plain SSC 1 count parameter over time, without MDC dependence.
                SetSsc1CounterValueGraphToChart();
            }
        }

        /// <summary>
        /// The order of the steps matters. The MDC parameter is refreshed first because every
        /// ShouldBeActive property reads it. The count charts are created before intensity and
        /// attenuation because those properties and their titles test whether the SSC 1 chart
        /// exists.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            InitializeMdcParameter();

            var addedChartVms = new List<IChartAreaViewModel>();

            // SSC 1 and SSC 4 are exclusive here; the SSC 4 branch is reached only when the SSC 1
            // state is not active.
            if (Ssc1SwitchCountChartShouldBeActive)
            {
                InitializeSsc1CountsChart();
                addedChartVms.Add(_ssc1SwitchCountChart);
            }
            else if (Ssc4SwitchCountChartShouldBeActive)
            {
                // SSC 4 is created before SSC 1 so that the SSC 1 title reads "as Input of SSC 4".
                // Example: in the SSC 4 state with intensity and attenuation parameters present,
                // the list becomes [SSC 4, SSC 1, intensity, attenuation], and the last two get
                // their "as Input of SSC 1" titles.
                InitializeSsc4CountsChart();
                InitializeSsc1CountsChart();
                addedChartVms.Add(_ssc4SwitchCountChart); 
                addedChartVms.Add(_ssc1SwitchCountChart); 
            }

            if (MeasurementChartShouldBeActive)
            {
                InitializeDistanceChart();
                addedChartVms.Add(_distanceChart);
            }

            // Reached with the SSC 1 chart possibly already set, which can make this true even
            // when the MDC state itself is not intensity.
            if (IntensityChartShouldBeActive)
            {
                InitializeIntensityValueChart();
                addedChartVms.Add(_intensityChart);
            }

            if (AttenuationChartShouldBeActive)
            {
                InitializeAttenuationValueChart();
                addedChartVms.Add(_attenuationChart);
            }

            if (QualityChartShouldBeActive)
            {
                InitializeQualityValueChart();
                addedChartVms.Add(_qualityChart);
            }

            // Only the first two added charts get reciprocally bound time controls. With a single
            // chart (for example the MDC in the distance state), nothing is bound. Any chart that
            // isn't an IHaveTimeControls is passed as null by the as-casts.
            if (addedChartVms.Count > 1)
                ChartUtils.BindFunctionOfTimeControlsReciprocal(
                    addedChartVms[0] as IHaveTimeControls,
                    addedChartVms[1] as IHaveTimeControls,
                    TimeControls.All);
        }

        /// <summary>
        /// Adds sliders only to charts that exist. All sliders are read-only and display device
        /// parameters on the chart.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            // Requires both the concrete attenuation parameter and the chart, since the chart can
            // exist for the interface type alone.
            if (DeviceModel.HasParameter<AttenuationValueParameter>() && AttenuationChartIsActive)
            {
                ChartHelper.AddAttenuationChartSlider(DeviceModel, _attenuationChart, true); 
            }

            if (DeviceModel.HasParameter<IntensityValueParameter>() && IntensityChartIsActive)
            {
                ChartHelper.AddIntensityChartSlider(DeviceModel, _intensityChart, true);
            }

            if (QualityChartIsActive)
            {
                var qualityBitThresholdParameter = DeviceModel.GetParameter<QualityBitThresholdLongParameter>();

                // Horizontal line at the quality bit threshold, with the area below it filled.
                var qualityBitThresholdSlider = new ChartSliderConfig
                {
                    Orientation = SliderOrientation.Horizontal, 
                    Title = qualityBitThresholdParameter.Title,
                    Parameter = qualityBitThresholdParameter,  
                    IsReadOnly = true,
                    IsBackgroundLowerFilled = true
                };

                _qualityChart.AddSlider(qualityBitThresholdSlider);
            }

            // The SSC 4 set points are drawn on the SSC 1 count chart, which is the input of SSC
            // 4. Each set point parameter is looked up only if the device has it and otherwise
            // stays null.
            if (Ssc1SwitchCountChartIsActive)
            {
                Ssc4SetPoint1Parameter ssc4SetPoint1Parameter = null;

                if (DeviceModel.HasParameter<Ssc4SetPoint1Parameter>())
                {
                    ssc4SetPoint1Parameter = DeviceModel.GetParameter<Ssc4SetPoint1Parameter>();
                }

                Ssc4SetPoint2Parameter ssc4SetPoint2Parameter = null;

                if (DeviceModel.HasParameter<Ssc4SetPoint2Parameter>())
                {
                    ssc4SetPoint2Parameter = DeviceModel.GetParameter<Ssc4SetPoint2Parameter>();
                }

                // The switch mode parameter is fetched unconditionally. Its state picks which
                // slider is visible: the range slider for Outside or Inside, and the single switch
                // point slider for On.
                var ssc4SwitchModeParameter = DeviceModel.GetParameter<Ssc4SwitchModeParameter>();
                var statesSwitchModeInsideAndOutside = new List<Enum> { SscSwitchModeParameterBase.States.Outside, SscSwitchModeParameterBase.States.Inside };
                var switchModeIsInsideAndOutsideVisibilityCondition = new StateVisibilityCondition(ssc4SwitchModeParameter, statesSwitchModeInsideAndOutside);
                var switchModeIsOnVisibilityCondition = new StateVisibilityCondition(ssc4SwitchModeParameter, SscSwitchModeParameterBase.States.On);

                // The range slider needs both set points. Its two handles limit each other, and
                // the band between them is filled.
                if (ssc4SetPoint1Parameter != null && ssc4SetPoint2Parameter != null)
                {
                    var ssc4SetPointsRangeSlider = new ChartRangeSliderConfig
                    {
                        Orientation = SliderOrientation.Horizontal,
                        TitleLowerSlider = ssc4SetPoint1Parameter.Title,
                        TitleUpperSlider = ssc4SetPoint2Parameter.Title,
                        ParameterLowerSlider = ssc4SetPoint1Parameter,
                        ParameterUpperSlider = ssc4SetPoint2Parameter,
                        VisibilityCondition = switchModeIsInsideAndOutsideVisibilityCondition,
                        IsLimitationByOtherSliderEnabled = true,
                        IsReadOnly = true,
                        IsBackgroundInsideFilled = true
                    };

                    _ssc1SwitchCountChart.AddRangeSlider(ssc4SetPointsRangeSlider, true);
                }

                // Added whenever set point 1 exists, even when the range slider is also added; the
                // visibility conditions show only one of them at a time.
                if (ssc4SetPoint1Parameter != null)
                {
                    var ssc4SetPoint1Slider = new ChartSliderConfig
                    {
                        Orientation = SliderOrientation.Horizontal,                 
                        Title = "Switch point",
                        Parameter = ssc4SetPoint1Parameter,
                        VisibilityCondition = switchModeIsOnVisibilityCondition,
                        IsBackgroundLowerFilled = true,
                        IsReadOnly = true
                    };

                    _ssc1SwitchCountChart.AddSlider(ssc4SetPoint1Slider);
                }

            }
        }

        /// <summary>
        /// Clearing the fields makes every ...IsActive property false, so that re-initialization
        /// and the titles that depend on other charts start from an empty set.
        /// </summary>
        protected override void DisposeDeviceDocComponents()
        {
            base.DisposeDeviceDocComponents();
            _distanceChart = null;
            _attenuationChart = null;
            _intensityChart = null;
            _qualityChart = null;
            _ssc1SwitchCountChart = null;
            _ssc4SwitchCountChart = null;
        }

        /// <summary>
        /// Refreshes the MDC parameter when it is dynamic or out of sync, so that the state checks
        /// read the device's current value.
        /// </summary>
        private void InitializeMdcParameter()
        {
            _mdcSourceParameter = DeviceModel.GetParameter<IMdcSourceParameter>();
            _mdcSourceParameter.UpdateIfDynamicOrNotInSync();
        }

        /// <summary>
        /// True when the MDC state asks for some chart that does not exist yet.
        /// </summary>
        private bool ChartIsActiveButNotInitialized()
        {
            return (MeasurementChartShouldBeActive && !MeasurementValueChartIsActive) ||
                   (Ssc1SwitchCountChartShouldBeActive && !Ssc1SwitchCountChartIsActive) ||
                   (Ssc4SwitchCountChartShouldBeActive && !Ssc4SwitchCountChartIsActive) ||
                   (QualityChartShouldBeActive && !QualityChartIsActive) ||
                   (IntensityChartShouldBeActive && !IntensityChartIsActive) ||
                   (AttenuationChartShouldBeActive && !AttenuationChartIsActive);
        }

        /// <summary>
        /// True when some chart exists although the MDC state no longer asks for it.
        /// </summary>
        private bool ChartIsNotActiveButInitialized()
        {
            return (!MeasurementChartShouldBeActive && MeasurementValueChartIsActive) ||
                   (!Ssc1SwitchCountChartShouldBeActive && Ssc1SwitchCountChartIsActive) ||
                   (!Ssc4SwitchCountChartShouldBeActive && Ssc4SwitchCountChartIsActive) ||
                   (!QualityChartShouldBeActive && QualityChartIsActive) ||
                   (!IntensityChartShouldBeActive && IntensityChartIsActive) ||
                   (!AttenuationChartShouldBeActive && AttenuationChartIsActive);
        }

        /// <summary>
        /// Rebuilds only on a real mismatch. It then calls base.ActivateContent rather than this
        /// class's override, so the handler is not re-registered and the mismatch check is not run
        /// a second time.
        /// </summary>
        private void MdcSourceParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
            {
                UpdateActiveCharts();
                base.ActivateContent();
            }
        }

        /// <summary>
        /// Full rebuild in dependency order: the charts must exist before graphs and sliders are
        /// added to them, and disposal must come first so the IsActive checks inside initialization
        /// see an empty set.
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
        /// Clears the bar chart and sets one MDC-dependent graph. The measurement signal is tied to
        /// requiredState, and the count parameter to each state in remainingMdcStates.
        /// </summary>
        private void SetSscXBarLineGraphToCountChart(
            IBarOverTimeChartAreaViewModel barOverTimeChartAreaVm, ILongParameter sscXCountParameter,  
            IEnumerable<Enum> remainingMdcStates, Enum requiredState, string graphTitle, INumericSignal measurementValueSignal)
        {
            barOverTimeChartAreaVm.ClearGraphs();

            var sscXCountDataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
            sscXCountDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, requiredState);
            sscXCountDataSource.AddMdcDependentDataSourceParameter(sscXCountParameter, remainingMdcStates);

            barOverTimeChartAreaVm.SetGraph(graphTitle, sscXCountDataSource, SignalColors.StationaryValueColor);
        }

        private void SetSsc1CounterValueGraphToChart()
        {
            var ssc1CounterDataSource = new NumericOverTimeParameterDataSource(DeviceModel.GetParameter<Ssc1SwitchCountParameter>());
            _ssc1SwitchCountChart.SetGraph("SSC 1", ssc1CounterDataSource, SignalColors.StationaryValueColor);
        }

        /// <summary>
        /// Quality graph: the measurement signal while the MDC is in the QualityValue state, and
        /// the quality parameter in the Ssc1 and Ssc4 states.
        /// </summary>
        private void SetQualityValueGraphToAttenuationGraph()
        {
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var qualityParameter = DeviceModel.GetParameter<IQualityValueLongParameter>();
            var qualityValueDataSource = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);
            var remainingMdcStates = new List<Enum> { States.Ssc1, States.Ssc4 };
            qualityValueDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, States.QualityValue);
            qualityValueDataSource.AddMdcDependentDataSourceParameter(qualityParameter, remainingMdcStates);
            _qualityChart.AddGraph(qualityParameter.Title, qualityValueDataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Same pattern as the quality graph, using the IntensityValue state and the intensity
        /// parameter on the intensity chart.
        /// </summary>
        private void SetIntensityValueGraphToAttenuationGraph()
        {
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var intensityParameter = DeviceModel.GetParameter<IIntensityValueParameter>();
            var intensityValueDataSource = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);
            var remainingMdcStates = new List<Enum> { States.Ssc1, States.Ssc4 };
            intensityValueDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, States.IntensityValue);
            intensityValueDataSource.AddMdcDependentDataSourceParameter(intensityParameter, remainingMdcStates);
            _intensityChart.AddGraph(intensityParameter.Title, intensityValueDataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Same pattern, using the AttenuationValue state and the attenuation parameter on the
        /// attenuation chart.
        /// </summary>
        private void SetAttenuationValueGraphToAttenuationGraph()
        {
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var attenuationParameter = DeviceModel.GetParameter<IAttenuationValueParameter>();
            var attenuationValueDataSource = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter);
            var remainingMdcStates = new List<Enum> { States.Ssc1, States.Ssc4 };
            attenuationValueDataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, States.AttenuationValue);
            attenuationValueDataSource.AddMdcDependentDataSourceParameter(attenuationParameter, remainingMdcStates);
            _attenuationChart.AddGraph(attenuationParameter.Title, attenuationValueDataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Unlike the other graphs, the distance graph plots the measurement signal directly,
        /// without switching on the MDC state.
        /// </summary>
        private void SetMeasurementValueSource()
        {
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementValueSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var measurementValueSource = new NumericSignalOverTimeDataSource(measurementValueSignal);
            _distanceChart.AddGraph("Measurement Value", measurementValueSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// If the device returns no quality parameter, the field stays null and the chart counts as
        /// inactive. The axis range comes from the parameter's limiter.
        /// </summary>
        private void InitializeQualityValueChart()
        {
            var qualityParameter = DeviceModel.GetParameter<IQualityValueLongParameter>();

            if (qualityParameter != null)
            {
                var axisConfig = new ChartAxisConfig(qualityParameter.Title,
                    qualityParameter.Unit, qualityParameter.Limiter.Min, qualityParameter.Limiter.Max);

                var qualityChartTitle = new ChartTitle("Quality Value over Time");
                _qualityChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(qualityChartTitle, axisConfig,
                   CreateChartSettingSelector(ChartKeys.QualityValue)));
            }
        }

        /// <summary>
        /// Same null handling as the quality chart. The title depends on whether the SSC 1 chart
        /// already exists, so this must run after InitializeSsc1CountsChart.
        /// </summary>
        private void InitializeAttenuationValueChart()
        {
            var attenuationParameter = DeviceModel.GetParameter<IAttenuationValueParameter>();

            if (attenuationParameter != null)
            {
                var axisConfig = new ChartAxisConfig(attenuationParameter.Title,
                    attenuationParameter.Unit, attenuationParameter.Limiter.Min, attenuationParameter.Limiter.Max);

                var attenuationChartTitle = new ChartTitle(
                    Ssc1SwitchCountChartIsActive ? "Attenuation over Time as Input of SSC 1" : "Attenuation over Time");
                _attenuationChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(attenuationChartTitle, axisConfig,
                    CreateChartSettingSelector(ChartKeys.AttenuationValue)));
            }
        }

        /// <summary>
        /// Looks up the concrete IntensityValueParameter type, while IntensityChartShouldBeActive
        /// tests for the interface type. When this lookup yields null, the chart is not created.
        /// </summary>
        private void InitializeIntensityValueChart()
        {
            var intensityParameter = DeviceModel.GetParameter<IntensityValueParameter>();

            if (intensityParameter != null)
            {
                var axisConfig = new ChartAxisConfig(intensityParameter.Title,
                    intensityParameter.Unit, intensityParameter.Limiter.Min, intensityParameter.Limiter.Max);

                var intensityChartTitle = new ChartTitle(
                    Ssc1SwitchCountChartIsActive ? "Intensity over Time as Input of SSC 1" : "Intensity over Time");
                _intensityChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(intensityChartTitle, axisConfig,
                   CreateChartSettingSelector(ChartKeys.IntensityValue)));
            }
        }

        /// <summary>
        /// The distance chart is always created when called. Its axis range of 200 to 2000
        /// millimetres is fixed here rather than read from a parameter.
        /// </summary>
        private void InitializeDistanceChart()
        {
            var axisConfig = new ChartAxisConfig("Measurement value", Unit.Millimeter, 200, 2000);
            var distanceChartTitle = new ChartTitle("Measurement Value over Time");
               _distanceChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(distanceChartTitle, axisConfig,
                   CreateChartSettingSelector(ChartKeys.Distance)));
        }

        /// <summary>
        /// The title depends on whether the SSC 4 chart already exists. The axis runs from
        /// Ssc1CountMinRangeValue to Ssc1CountMaxRangeValue, which reads the device's SSC 1 count
        /// parameter.
        /// </summary>
        private void InitializeSsc1CountsChart()
        {
            var ssc1BarChartTitle = new ChartTitle(Ssc4SwitchCountChartIsActive ? "SSC 1 Switch Counter as Input of SSC 4" : "SSC 1 Switch Counter over Time");
            _ssc1SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc1BarChartTitle, Ssc1CountMinRangeValue, Ssc1CountMaxRangeValue,
                CreateChartSettingSelector(ChartKeys.Ssc1SwitchCount)));
        }

        /// <summary>
        /// The bar axis runs from 1 to the SSC 4 count limiter maximum, which requires the device
        /// to have the SSC 4 switch count parameter.
        /// </summary>
        private void InitializeSsc4CountsChart()
        {
            var ssc4BarChartTitle = new ChartTitle("SSC 4 Switch Counter over Time");
            _ssc4SwitchCountChart = AddDeviceDocComponent(_chartAreaFactory.CreateBarOverTimeChartAreaViewModel(ssc4BarChartTitle, Ssc4CountMinRangeValue, Ssc4CountMaxRangeValue,
                  CreateChartSettingSelector(ChartKeys.Ssc4SwitchCount)));
        }
    }
}
