/*
 * Builds the view model for the document of switching signal channel 1 (SSC 1). It always shows a
 * binary chart of the SSC 1 state, and adds a distance chart or a level chart when the device
 * model has the matching addition. InitializeDeviceDocComponents creates the charts and stores
 * them in the chart fields, so it must run before the graph and slider hooks, which read those
 * fields. When a value chart exists, its pause state and X-axis range are bound to the binary
 * chart. IsMonitoringDoc chooses the tabbed document this one belongs to and makes every slider
 * read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels
{
    /// <summary>
    /// Abstract base for the SSC 1 document. Derived types supply the monitoring or parametrization
    /// flavour through IsMonitoringDoc.
    /// </summary>
    public abstract class Ssc1DocViewModelBase : DeviceDocBaseViewModel<UxxxDeviceModelBase>,IHaveSubTitle
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Set only when the device has an IDistanceAddition, and null otherwise. Every use except
        /// one in AddValueOverTimeGraphsToCharts checks it for null first.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _distanceChartAreaVm;
        /// <summary>
        /// Set only when the device has a LevelAddition, and null otherwise.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _levelChartAreaVm;
        /// <summary>
        /// Created unconditionally as the first step of initialization, so every later step can use
        /// it.
        /// </summary>
        private IBinaryLineOverTimeChartAreaViewModel _sscBinaryLineChartAreaVm;
        /// <summary>
        /// Not assigned in this class, so it stays false unless a derived type sets it. False
        /// selects the parametrization tabbed document and leaves sliders editable.
        /// </summary>
        protected bool IsMonitoringDoc;
        private string _subTitle;

        protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.Ssc1;

        public string SubTitle
        {
            get => _subTitle;
            // The setter is private, so only InitializeDeviceDocComponents decides the subtitle.
            private set => Set(ref _subTitle, value);
        }

        public override int SortingIndex => 0;

        /// <summary>
        /// Tells the two flavours apart: a monitoring doc belongs to the SSCs monitoring tab, and
        /// any other doc belongs to the SSCs parametrization tab.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return IsMonitoringDoc ? item is SscsMonitoringTabbedDocViewModel : item is SscsParametrizationTabbedDocViewModel;
        }

        /// <summary>
        /// Creates the charts in a fixed order: binary chart first, then the value charts chosen by
        /// device additions, then the bindings, which need both ends to exist.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            InitializeSsc1BinaryChart();

            // Distance takes priority. A device with both additions gets "Distance", and a device
            // with neither gets null.
            SubTitle = DeviceModel.HasAddition<IDistanceAddition>()
                ? "Distance"
                : DeviceModel.HasAddition<LevelAddition>()
                    ? "Level"
                    : null;

            // The two ifs are independent, so a device with both additions gets both a distance
            // chart and a level chart.
            if (DeviceModel.HasAddition<IDistanceAddition>())
            {
                InitializeMeasurementValueChart();
            }

            if (DeviceModel.HasAddition<LevelAddition>())
            {
                InitializeLevelValueChart();
            }

            // Links the IsPaused and XAxisMaxRange controls of the distance chart and the binary
            // chart, so both charts show the same time window.
            if (_distanceChartAreaVm != null && _sscBinaryLineChartAreaVm != null)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(_distanceChartAreaVm, _sscBinaryLineChartAreaVm, TimeControls.IsPaused | TimeControls.XAxisMaxRange);
            }

            // The same binding for the level chart. If both value charts exist, the binary chart
            // is bound to each of them.
            if (_levelChartAreaVm != null && _sscBinaryLineChartAreaVm != null)
            {
                ChartUtils.BindFunctionOfTimeControlsReciprocal(_levelChartAreaVm, _sscBinaryLineChartAreaVm, TimeControls.IsPaused | TimeControls.XAxisMaxRange);
            }
        }

        /// <summary>
        /// Fills the charts with value graphs. A distance or level graph is added only when the
        /// matching parameter exists, while the SSC 1 state graph is always set.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            if (DeviceModel.HasParameter<DistanceParameter>())
            {
                var sourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
                var signal = DeviceModel.GetSignal<MeasurementValueSignal>();
                var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();

                // The plotted value depends on the current MDC source state. The live signal is
                // registered for one state, and the stored parameter value is registered for the
                // others.
                var dataSourceDistanceOverTime = new NumericMdcDependentOverTimeDataSource(sourceParameter);

                // In these source states, the plotted value comes from the distance parameter
                // instead of the measurement signal.
                var activeStates = new List<Enum>
                {
                    MdcSourceParameter.States.Average,
                    MdcSourceParameter.States.Peak,
                    MdcSourceParameter.States.Cog
                };

                // With the source set to Measurement, the graph plots the live
                // MeasurementValueSignal.
                dataSourceDistanceOverTime.AddMdcDependentDataSourceSignal(signal,
                    MdcSourceParameter.States.Measurement);

                dataSourceDistanceOverTime.AddMdcDependentDataSourceParameter(distanceParameter,
                    activeStates);


                _distanceChartAreaVm.AddGraph(
                    "Distance",
                    dataSourceDistanceOverTime,
                    SignalColors.OverTimeValueColor);
            }


            // Mirrors the distance block, but registers the measurement signal for the AnalogInput
            // source state instead of Measurement.
            if (DeviceModel.HasParameter<LevelParameter>())
            {
                var sourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
                var signal = DeviceModel.GetSignal<MeasurementValueSignal>();
                var levelParameter = DeviceModel.GetParameter<LevelParameter>();

                var dataSourceLevelOverTime = new NumericMdcDependentOverTimeDataSource(sourceParameter);

                var activeStates = new List<Enum>
                {
                    MdcSourceParameter.States.Average,
                    MdcSourceParameter.States.Peak,
                    MdcSourceParameter.States.Cog
                };

                dataSourceLevelOverTime.AddMdcDependentDataSourceSignal(signal,
                    MdcSourceParameter.States.AnalogInput);

                dataSourceLevelOverTime.AddMdcDependentDataSourceParameter(levelParameter, activeStates);


                _levelChartAreaVm.AddGraph(
                    "Level",
                    dataSourceLevelOverTime,
                    SignalColors.OverTimeValueColor);
            }

            // SetGraph is used here, while the value charts use AddGraph. The binary chart carries
            // this single SSC 1 graph.
            var binaryOverTimeSignalDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>(), false);

            _sscBinaryLineChartAreaVm.SetGraph("SSC 1", binaryOverTimeSignalDataSource, SignalColors.AlertColor);
        }

        /// <summary>
        /// Adds a quality overlay only to the distance chart. The level chart never gets one.
        /// </summary>
        protected override void AddStateOverTimeGraphsToCharts()
        {
            if (DeviceModel.HasSignal<QualityBitStateSignal>() && _distanceChartAreaVm != null)
            {
                // Maps the binary quality signal value 0 to "Ok" and value 1 to "Critical signal",
                // each with its colour.
                var allGraphStates = new List<StateOverTimeGraphState>
                {
                    new StateOverTimeGraphState("Ok", SignalColors.OkColor, 0),
                    new StateOverTimeGraphState("Critical signal", SignalColors.AlertColor, 1)
                };

                var dataSourceBinaryOverTime = new BinaryOverTimeSignalDataSource(
                    DeviceModel.GetSignal<QualityBitStateSignal>(), false);

                _distanceChartAreaVm.AddStateGraph(
                    "Quality",
                    dataSourceBinaryOverTime,
                    allGraphStates,
                    false);
            }
        }

        /// <summary>
        /// Adds the switch point sliders. The distance chart gets four sliders whose visibility
        /// follows the switch mode, and the level chart gets a single switch point slider.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            // Set point 2 is the gate. Set point 1, switch mode and polarity are fetched without
            // checking that they exist.
            if (_distanceChartAreaVm != null && DeviceModel.HasParameter<Ssc1SetPoint2Parameter>())
            {
                var sscSetPoint2Parameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
                var sscSetPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();
                var sscSwitchModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();

                // Each condition ties a slider to one switch mode state: WindowHysteresis shows
                // the range slider, and Hysteresis shows the single set point 1 slider.
                var visibilityConditionForWindow = new StateVisibilityCondition(sscSwitchModeParameter, Ssc1SwitchModeParameter.States.WindowHysteresis);
                var visibilityConditionForPointModeRisingValues = new StateVisibilityCondition(sscSwitchModeParameter, Ssc1SwitchModeParameter.States.Hysteresis);
                // FixedFrequencyPoint shows two independent sliders, one for set point 1 and one
                // for set point 2.
                var visibilityConditionForPointModeFallingValues = new StateVisibilityCondition(sscSwitchModeParameter, Ssc1SwitchModeParameter.States.FixedFrequencyPoint);

                // In window mode, set point 2 is the lower handle and set point 1 the upper
                // handle. Limiting by the other slider is off in the config, but the range slider
                // is added with selfLimiting true.
                var chartRangeSliderConfig = new ChartRangeSliderConfig
                {
                    Orientation = SliderOrientation.Vertical,
                    TitleLowerSlider = "Switch point 2",
                    TitleUpperSlider = "Switch point 1",
                    ParameterLowerSlider = sscSetPoint2Parameter,
                    ParameterUpperSlider = sscSetPoint1Parameter,
                    VisibilityCondition = visibilityConditionForWindow,
                    IsLimitationByOtherSliderEnabled = false,
                    IsReadOnly = IsMonitoringDoc
                };

                var chartSliderConfigRising = new ChartSliderConfig
                {
                    Orientation = SliderOrientation.Vertical,
                    Title = "Switch point",
                    Parameter = sscSetPoint1Parameter,
                    VisibilityCondition = visibilityConditionForPointModeRisingValues,
                    IsBackgroundUpperFilled = true,
                    IsReadOnly = IsMonitoringDoc
                };

                var chartSliderConfigUpper = new ChartSliderConfig
                {
                    Orientation = SliderOrientation.Vertical,
                    Title = "Switch point 1",
                    Parameter = sscSetPoint1Parameter,
                    VisibilityCondition = visibilityConditionForPointModeFallingValues,
                    IsBackgroundUpperFilled = true,
                    IsReadOnly = IsMonitoringDoc
                };

                var chartSliderConfigLower = new ChartSliderConfig
                {
                    Orientation = SliderOrientation.Vertical,
                    Title = "Switch point 2",
                    Parameter = sscSetPoint2Parameter,
                    VisibilityCondition = visibilityConditionForPointModeFallingValues,
                    IsBackgroundUpperFilled = true,
                    IsReadOnly = IsMonitoringDoc
                };

                // All four sliders are added at once. Which of them is visible at any moment is
                // left to their visibility conditions.
                var sscPoint2Rising = _distanceChartAreaVm.AddSlider(chartSliderConfigRising);
                var sscRange = _distanceChartAreaVm.AddRangeSlider(chartRangeSliderConfig, selfLimiting: true);
                var sscPoint1 = _distanceChartAreaVm.AddSlider(chartSliderConfigUpper);
                var sscPoint2 = _distanceChartAreaVm.AddSlider(chartSliderConfigLower);

                var polarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();

                // The polarity parameter decides which band states drive the shading. If its
                // device states include SafeWithinWindow, all four sliders bind to the
                // within-window pair; otherwise they bind to the outside-window pair.
                if (polarityParameter.EnumDeviceStates().Any(x => x.Flag is PolarityParameterBase.States polarityState && polarityState == PolarityParameterBase.States.SafeWithinWindow))
                {
                    sscRange.BindInnerOuterBandVisibilityToParameter(
                        polarityParameter,
                        PolarityParameterBase.States.SafeWithinWindow,
                        PolarityParameterBase.States.WarnWithinWindow);

                    sscPoint2Rising.BindLowerUpperBandVisibilityToParameter(
                        polarityParameter,
                        PolarityParameterBase.States.SafeWithinWindow,
                        PolarityParameterBase.States.WarnWithinWindow);

                    sscPoint1.BindLowerUpperBandVisibilityToParameter(
                        polarityParameter,
                        PolarityParameterBase.States.SafeWithinWindow,
                        PolarityParameterBase.States.WarnWithinWindow);

                    sscPoint2.BindLowerUpperBandVisibilityToParameter(
                        polarityParameter,
                        PolarityParameterBase.States.SafeWithinWindow,
                        PolarityParameterBase.States.WarnWithinWindow);
                }
                else
                {
                    sscRange.BindInnerOuterBandVisibilityToParameter(
                        polarityParameter,
                        PolarityParameterBase.States.SafeOutsideWindow,
                        PolarityParameterBase.States.WarnOutsideWindow);

                    sscPoint2Rising.BindLowerUpperBandVisibilityToParameter(
                        polarityParameter,
                        PolarityParameterBase.States.SafeOutsideWindow,
                        PolarityParameterBase.States.WarnOutsideWindow);

                    sscPoint1.BindLowerUpperBandVisibilityToParameter(
                        polarityParameter,
                        PolarityParameterBase.States.SafeOutsideWindow,
                        PolarityParameterBase.States.WarnOutsideWindow);

                    sscPoint2.BindLowerUpperBandVisibilityToParameter(
                        polarityParameter,
                        PolarityParameterBase.States.SafeOutsideWindow,
                        PolarityParameterBase.States.WarnOutsideWindow);
                }
            }

            // The level slider has no visibility condition, so it is shown in every switch mode.
            if (_levelChartAreaVm != null && DeviceModel.HasParameter<LevelParameter>())
            {
                var sscSetPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();

                var chartSliderConfigRising = new ChartSliderConfig
                {
                    Orientation = SliderOrientation.Vertical,
                    Title = "Switch point",
                    Parameter = sscSetPoint1Parameter,
                    IsReadOnly = IsMonitoringDoc,
                };

                var sscPoint1 = _levelChartAreaVm.AddSlider(chartSliderConfigRising);

                var polarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();

                // Always binds to the within-window polarity pair, unlike the distance sliders,
                // which first check which states the polarity parameter offers.
                sscPoint1.BindLowerUpperBandVisibilityToParameter(
                    polarityParameter,
                    PolarityParameterBase.States.SafeWithinWindow,
                    PolarityParameterBase.States.WarnWithinWindow);
            }
        }

        private void InitializeSsc1BinaryChart()
        {
            var chartTitleSsc1 = new ChartTitle("SSC 1 State over Time");

            // The chart is registered through AddDeviceDocComponent. Its settings are keyed by
            // ChartKeys.Ssc1Binary, so each chart keeps its own settings.
            _sscBinaryLineChartAreaVm = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitleSsc1, CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        }

        private void InitializeLevelValueChart()
        {
            // The axis config is built from the device's ILevelParameter.
            var xAxisConfigLevel = new ChartAxisConfig(DeviceModel.GetParameter<ILevelParameter>());
            var chartTitleLevel = new ChartTitle("Level over Time as Input of SSC 1");

            _levelChartAreaVm = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitleLevel, xAxisConfigLevel, CreateChartSettingSelector(ChartKeys.Level)));
        }

        private void InitializeMeasurementValueChart()
        {
            // The axis config comes from the distance parameter, and the chart settings use
            // ChartKeys.Distance.
            var xAxisConfigDistance = new ChartAxisConfig(DeviceModel.GetParameter<IDistanceParameter>());
            var chartTitleDistance = new ChartTitle("Distance over Time as Input of SSC 1");

            _distanceChartAreaVm = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                    chartTitleDistance,
                    xAxisConfigDistance,
                    CreateChartSettingSelector(ChartKeys.Distance)));

            // Without a set point 1 parameter, the chart keeps its default Y range.
            if (!DeviceModel.HasParameter<Ssc1SetPoint1Parameter>())
            {
                return;
            }

            var sscSetPoint1Parameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();

            if (sscSetPoint1Parameter != null)
            {
                // Fixes the Y axis to the limiter range of set point 1. For example, a limiter of
                // 100 to 2000 shows exactly 100 to 2000, so a switch point slider can reach any
                // value the parameter allows.
                _distanceChartAreaVm.SetAxisYRangeByCode(sscSetPoint1Parameter.Limiter.Min, sscSetPoint1Parameter.Limiter.Max);
            }
        }
    }
}
