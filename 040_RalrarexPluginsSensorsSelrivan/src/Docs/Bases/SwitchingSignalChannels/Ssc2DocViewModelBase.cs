/*
 * Builds an abstract document view model for switching signal channel 2 with two time-based
 * charts: a distance line chart and a binary SSC 2 state chart whose time controls are bound to
 * each other. InitializeDeviceDocComponents creates both charts and stores them in fields.
 * AddValueOverTimeGraphsToCharts and AddChartSlidersToCharts then read those fields, so they
 * depend on it having run first. The distance graph takes its data from a live signal or from a
 * parameter, depending on the MDC source state, and the switch point sliders shown follow the SSC
 * 2 switch mode. The protected IsMonitoringDoc flag decides which tabbed parent the document
 * attaches to and whether the sliders are read-only.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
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
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels
{
    public abstract class Ssc2DocViewModelBase : DeviceDocBaseViewModel<SelrivanDeviceModelBase>, IHaveSubTitle
    {
        /// <summary>
        /// Kept from the constructor and used only by the two Initialize methods below.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;

        /// <summary>
        /// Null until InitializeDistanceChart runs; both the graph step and the slider step
        /// dereference it.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _distanceValueChart;
        private IBinaryLineOverTimeChartAreaViewModel _ssc2BinaryChart;

        /// <summary>
        /// Defaults to false, so a subclass that never sets it counts as a parametrization doc with
        /// editable sliders. Each slider config copies the value when it is built, so changing the
        /// flag after AddChartSlidersToCharts leaves the existing sliders as they were.
        /// </summary>
        protected bool IsMonitoringDoc = false;

        protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;

            DisplayName = DocTitles.Ssc2;
        }

        #region DocViewModel members

        /// <summary>
        /// Ordering value among the docs; the SSC 3 counterpart returns 2.
        /// </summary>
        public override int SortingIndex => 1;

        public string SubTitle => "Distance";

        /// <summary>
        /// The same class serves two parents: with IsMonitoringDoc true it matches only the
        /// monitoring SSC tab doc, otherwise only the parametrization one. Any other item gives
        /// false.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (IsMonitoringDoc)
                return item is SscsMonitoringTabbedDocViewModel;
            else
                return item is SscsParametrizationTabbedDocViewModel;
        }

        #endregion DocViewModel members

        #region DeviceDocBaseViewModel members

        /// <summary>
        /// Both charts must exist before the binding call, which needs both instances. The as casts
        /// yield null for a chart type that does not implement IHaveTimeControls.
        /// </summary>
        protected override void InitializeDeviceDocComponents()
        {
            InitializeSsc2BinaryChart();
            InitializeDistanceChart();

            //Bind Charts for Function over Time
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_distanceValueChart as IHaveTimeControls, _ssc2BinaryChart as IHaveTimeControls, TimeControls.All);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            var mdcSourceParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var distanceSignal = DeviceModel.GetSignal<MeasurementValueSignal>();
            var distanceParam = DeviceModel.GetParameter<DistanceParameter>();

            // One numeric source chooses its data by MDC source state. The live distance signal is
            // registered for FineMdcAlignment, and DistanceParameter for every other assigned
            // state, because GetAssignedStateFlagsExcept leaves FineMdcAlignment out.
            var mdcDependentSource = new NumericMdcDependentOverTimeDataSource(mdcSourceParameter, null);
            var fineStates = mdcSourceParameter.GetAssignedStateFlagsExcept(MdcSourceParameter.States.FineMdcAlignment);

            mdcDependentSource.AddMdcDependentDataSourceSignal(distanceSignal, MdcSourceParameter.States.FineMdcAlignment);
            mdcDependentSource.AddMdcDependentDataSourceParameter(distanceParam, fineStates);

            // The graph name matches the X axis label set in InitializeDistanceChart.
            _distanceValueChart.AddGraph("Distance out (scaled)", mdcDependentSource, SignalColors.OverTimeValueColor);

            var ssc2StateSignal = DeviceModel.GetSignal<Ssc2StateSignal>();

            var ssc2BinaryStateDataSource = new BinaryOverTimeSignalDataSource(ssc2StateSignal, false);

            _ssc2BinaryChart.SetGraph("SSC 2", ssc2BinaryStateDataSource, SignalColors.AlertColor);
        }

        protected override void AddChartSlidersToCharts()
        {
            // All three slider configs edit the same two set point parameters. The switch mode
            // state picks which one is visible: WindowSuppressOn shows the window range slider,
            // Hysteresis the hysteresis range slider, and Threshold a single slider on set point
            // 1. For example, in Threshold mode set point 2 has no visible slider.
            var switchModeParam = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
            var setpoint2 = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
            var setpoint1 = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();

            var slidersVisibiltyConditionWindowSupprOn = new StateVisibilityCondition(switchModeParam, Ssc2SwitchModeParameter.States.WindowSuppressOn);
            var sliderVisibilityConditionHysteresis = new StateVisibilityCondition(switchModeParam, Ssc2SwitchModeParameter.States.Hysteresis);
            var sliderVisibilityConditionThreshold = new StateVisibilityCondition(switchModeParam, Ssc2SwitchModeParameter.States.Threshold);

            // Set point 2 is the lower handle and set point 1 the upper.
            // IsLimitationByOtherSliderEnabled is false here, so the handles are not limited
            // against each other.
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

            // This has the same parameters and handle titles as the window config and differs only
            // in its visibility condition.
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

            var setPointThrConfig = new ChartSliderConfig()
            {
                Orientation = SliderOrientation.Horizontal,
                Title = "Switch point",
                Parameter = setpoint1,
                VisibilityCondition = sliderVisibilityConditionThreshold,
                IsReadOnly = IsMonitoringDoc
            };

            // The returned slider is not kept, so only the threshold and window sliders get the
            // polarity bindings below.
            _distanceValueChart.AddRangeSlider(setPointHystConfig, true);
            var sliderSinglebandDistanceValueChart = _distanceValueChart.AddSlider(setPointThrConfig);
            var sliderDoublebandDistanceValueChart = _distanceValueChart.AddRangeSlider(setPointWindowConfig, true);

            var switchPolarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();

            // The window slider's inner and outer band display follows the polarity states Window
            // and WindowReversed.
            sliderDoublebandDistanceValueChart.BindInnerOuterBandVisibilityToParameter(switchPolarityParameter,
                Ssc2PolarityParameter.States.Window, Ssc2PolarityParameter.States.WindowReversed);

            sliderSinglebandDistanceValueChart.BindLowerUpperBandVisibilityToParameter(switchPolarityParameter,
                Ssc2PolarityParameter.States.Window, Ssc2PolarityParameter.States.WindowReversed);
        }

        #endregion DeviceDocBaseViewModel members

        #region Init Components

        private void InitializeSsc2BinaryChart()
        {
            var chartTitle = new ChartTitle("SSC 2 State over Time");

            // AddDeviceDocComponent takes the factory-built chart and returns it, and the field
            // keeps it for the graph and slider steps.
            _ssc2BinaryChart = AddDeviceDocComponent(_chartAreaFactory
                .CreateBinaryLineOverTimeChartAreaViewModel(chartTitle,
                    CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
        }

        private void InitializeDistanceChart()
        {
            // The X axis is fixed at 0 to 32759 with no unit.
            var axisDistanceX = new ChartAxisConfig("Distance out (scaled)", Unit.None, 0d, 32759d);
            var chartTitleDistance = new ChartTitle("Distance over Time as Input of SSC 2");

            _distanceValueChart = AddDeviceDocComponent(_chartAreaFactory
                .CreateLineOverTimeChartAreaViewModel(chartTitleDistance, axisDistanceX,
                    CreateChartSettingSelector(ChartKeys.Distance)));
        }

        #endregion Init Components
    }
}
