/*
 * Builds an abstract document view model for switching signal channel 3 with a frequency line
 * chart and a binary SSC 3 state chart whose time controls are bound together.
 * InitializeDeviceDocComponents must run first, because it fills the two chart fields that the
 * graph and slider steps use. The frequency graph switches between a live measurement signal and
 * FrequencyParameter according to the MDC source state. The three set point sliders become visible
 * according to the SSC 3 switch mode. IsMonitoringDoc picks the tabbed parent and makes the
 * sliders read-only when true.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels
{
    public abstract class Ssc3DocViewModelBase : DeviceDocBaseViewModel<SelrivanDeviceModelBase>, IHaveSubTitle
    {
        /// <summary>
        /// Used only while the charts are being created in the Initialize methods.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;

        /// <summary>
        /// Null until InitializeFrequencyChart runs; the graph and slider steps both use it.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _frequencyChart;
        private IBinaryLineOverTimeChartAreaViewModel _ssc3BinaryChart;

        /// <summary>
        /// False by default, which means parametrization parent and editable sliders. The value is
        /// copied into each slider config when that config is created.
        /// </summary>
        protected bool IsMonitoringDoc = false;

        protected Ssc3DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;

            DisplayName = DocTitles.Ssc3;
        }

        #region IDocViewModel Members

        /// <summary>
        /// Ordering value; the SSC 2 counterpart returns 1.
        /// </summary>
        public override int SortingIndex => 2;

        /// <summary>
        /// With IsMonitoringDoc true only the monitoring SSC tab doc matches, otherwise only the
        /// parametrization tab doc; every other item returns false.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (IsMonitoringDoc)
                return item is SscsMonitoringTabbedDocViewModel;
            else
                return item is SscsParametrizationTabbedDocViewModel;
        }

        public string SubTitle => "Frequency";

        #endregion IDocViewModel Members

        #region DeviceDocBaseViewModel members

        /// <summary>
        /// Creates both charts first, since the reciprocal binding needs both. A chart that does
        /// not implement IHaveTimeControls reaches the binding as null.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            InitializeSsc3BinaryChart();
            InitializeFrequencyChart();

            //Bind Charts for Function over Time
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_frequencyChart as IHaveTimeControls, _ssc3BinaryChart as IHaveTimeControls, TimeControls.All);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();

            var frequencySignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var frequencyParam = DeviceModel.GetParameter<FrequencyParameter>();

            // The measurement signal is registered for the Triggering state only.
            // FrequencyParameter covers all other assigned states, because
            // GetAssignedStateFlagsExcept removes Triggering from the set.
            var mdcDependentSource = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter, null);
            var fineStates = mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.Triggering);

            mdcDependentSource.AddMdcDependentDataSourceSignal(frequencySignal, MdcSourceParameter.States.Triggering);
            mdcDependentSource.AddMdcDependentDataSourceParameter(frequencyParam, fineStates);

            // The graph name matches the X axis label of the frequency chart.
            _frequencyChart.AddGraph("Frequency", mdcDependentSource, SignalColors.OverTimeValueColor);

            var ssc3StateSignal = DeviceModel.GetSignal<Ssc3StateSignal>();

            var ssc3BinaryStateDataSource = new BinaryOverTimeSignalDataSource(ssc3StateSignal, false);

            _ssc3BinaryChart.SetGraph("SSC 3", ssc3BinaryStateDataSource, SignalColors.AlertColor);
        }

        protected override void AddChartSlidersToCharts()
        {
            // Set point 1 and set point 2 are shared by all three sliders. Switch mode
            // WindowSuppressOn shows the window slider, Hysteresis shows the hysteresis slider,
            // and Threshold shows the single slider bound to set point 1 alone.
            var switchModeParam = DeviceModel.GetParameter<Ssc3SwitchModeParameter>();
            var setpoint2 = DeviceModel.GetParameter<Ssc3SetPoint2Parameter>();
            var setpoint1 = DeviceModel.GetParameter<Ssc3SetPoint1Parameter>();

            var slidersVisibiltyConditionWindowSupprOn = new StateVisibilityCondition(switchModeParam, Ssc3SwitchModeParameter.States.WindowSuppressOn);
            var sliderVisibilityConditionHysteresis = new StateVisibilityCondition(switchModeParam, Ssc3SwitchModeParameter.States.Hysteresis);
            var sliderVisibilityConditionThreshold = new StateVisibilityCondition(switchModeParam, Ssc3SwitchModeParameter.States.Threshold);

            // Lower handle is set point 2 and upper is set point 1, with limitation by the other
            // slider switched off.
            var setPointWindowConfig = new ChartRangeSliderConfig()
            {
                Orientation = SliderOrientation.Horizontal,
                TitleLowerSlider = "Switch point 2",
                TitleUpperSlider = "Switch point 1",
                ParameterLowerSlider = setpoint2,
                ParameterUpperSlider = setpoint1,
                VisibilityCondition = slidersVisibiltyConditionWindowSupprOn,
                IsLimitationByOtherSliderEnabled = false,
                IsReadOnly = IsMonitoringDoc
            };

            var setPointHystConfig = new ChartRangeSliderConfig()
            {
                Orientation = SliderOrientation.Horizontal,
                TitleLowerSlider = "Switch point 2",
                TitleUpperSlider = "Switch point 1",
                ParameterLowerSlider = setpoint2,
                ParameterUpperSlider = setpoint1,
                VisibilityCondition = sliderVisibilityConditionHysteresis,
                IsLimitationByOtherSliderEnabled = false,
                IsReadOnly = IsMonitoringDoc
            };

            // The single slider uses set point 1 only, so set point 2 has no handle while
            // Threshold mode is active.
            var setPointThrConfig = new ChartSliderConfig()
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = setpoint1,
                VisibilityCondition = sliderVisibilityConditionThreshold,
                IsReadOnly = IsMonitoringDoc
            };

            // The hysteresis slider's return value is dropped, so the polarity bindings below
            // touch only the threshold and window sliders.
            _frequencyChart.AddRangeSlider(setPointHystConfig, true);
            var sliderSinglebandFrequencyChart = _frequencyChart.AddSlider(setPointThrConfig);
            var sliderDoublebandFrequencyChart = _frequencyChart.AddRangeSlider(setPointWindowConfig, true);

            var switchPolarityParameter = DeviceModel.GetParameter<Ssc3PolarityParameter>();

            // Inner and outer band visibility of the window slider follows polarity states Window
            // and WindowReversed.
            sliderDoublebandFrequencyChart.BindInnerOuterBandVisibilityToParameter(switchPolarityParameter,
                Ssc3PolarityParameter.States.Window, Ssc3PolarityParameter.States.WindowReversed);

            // Lower and upper band visibility of the threshold slider follows the same two
            // polarity states.
            sliderSinglebandFrequencyChart.BindLowerUpperBandVisibilityToParameter(switchPolarityParameter,
                Ssc3PolarityParameter.States.Window, Ssc3PolarityParameter.States.WindowReversed);
        }

        #endregion DeviceDocBaseViewModel members

        #region Init Components

        private void InitializeSsc3BinaryChart()
        {
            var chartTitle = new ChartTitle("SSC 3 State over Time");

            // The settings selector is keyed with ChartKeys.Ssc3Binary, and the returned component
            // is kept for SetGraph.
            _ssc3BinaryChart = AddDeviceDocComponent(_chartAreaFactory
                .CreateBinaryLineOverTimeChartAreaViewModel(chartTitle,
                    CreateChartSettingSelector(ChartKeys.Ssc3Binary)));
        }

        private void InitializeFrequencyChart()
        {
            // The X axis is fixed at 0 to 1250 in kilohertz.
            var axisFrequencyChartX = new ChartAxisConfig("Frequency", Unit.KiloHertz, 0d, 1250d);
            var chartTitleFrequency = new ChartTitle("Frequency over Time as Input of SSC 3");

            _frequencyChart = AddDeviceDocComponent(_chartAreaFactory
                .CreateLineOverTimeChartAreaViewModel(chartTitleFrequency, axisFrequencyChartX,
                    CreateChartSettingSelector(ChartKeys.Frequency)));
        }

        #endregion Init Components
    }
}
