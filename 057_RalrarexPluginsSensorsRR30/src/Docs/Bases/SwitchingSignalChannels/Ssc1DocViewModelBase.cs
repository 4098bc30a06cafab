/*
 * Builds an abstract document view model for switching signal channel 1 (SSC 1) of an RR30 device,
 * with two charts: the distance that feeds SSC 1 over time, and the binary SSC 1 state over time.
 * InitializeDeviceDocComponents creates both charts through the injected factory and couples their
 * time controls. AddValueOverTimeGraphsToCharts then fills the charts with data sources, and
 * AddChartSlidersToCharts places set-point sliders on the distance chart. Both later methods use
 * the chart fields, so the charts must be created first. The IsMonitoringDoc flag, left to derived
 * classes, decides which tabbed document hosts this one and whether its sliders can be edited.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Plugins.Sensors.RR30.Additions.MDC;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization.SubDocs.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring.SubDocs.SwitchingSignalChannels;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Bases.SwitchingSignalChannels
{
    public abstract class Ssc1DocViewModelBase : DeviceDocBaseViewModel<RR30DeviceModelBase>, IHaveSubTitle
    {
        private readonly IChartAreaFactory _chartAreaFactory;

        private ILineOverTimeChartAreaViewModel _distanceValueChart;

        private IBinaryLineOverTimeChartAreaViewModel _ssc1BinaryChart;

        /// <summary>
        /// Read when association is checked and when the slider configs are built; each config
        /// copies the value at that moment, so changing it after AddChartSlidersToCharts has run
        /// does not change whether the sliders are editable.
        /// </summary>
        protected bool IsMonitoringDoc;

        protected Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.Ssc1;

        public string SubTitle => "Distance";

        /// <summary>
        /// Sort key 0; the SSC 2 base uses 1, so SSC 1 comes first when both documents are listed
        /// together.
        /// </summary>
        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // One class serves both the monitoring and the parametrization tabs; the flag picks
            // which tabbed document view model it attaches to, and any other item type gives
            // false.
            if (IsMonitoringDoc)
            {
                return item is SscsMonitoringTabbedDocViewModel;
            }

            return item is SscsParametrizationTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Both charts must exist before the binding below, which receives the two chart
            // fields.
            InitializeSsc1BinaryChart();
            InitializeMeasurementValueChart();

            // Couples all time controls of the two charts in both directions, so the distance and
            // state time axes stay in step.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(
                _distanceValueChart as IHaveTimeControls,
                _ssc1BinaryChart as IHaveTimeControls,
                TimeControls.All);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            var mdcParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementSignal = DeviceModel.GetSignal<MeasurementValueSignal>();

            // With the double-peak addition the MDC source has its own Ssc1 state; without it, SSC
            // 1 is tied to the Distance1 state.
            var ssc1MdcValue = DeviceModel.HasAddition<DoublePeakMDCAddition>() ? MdcSourceParameter.States.Ssc1 : MdcSourceParameter.States.Distance1;
            var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();

            // Collects the assigned MDC state flags other than the SSC 1 one; in these states the
            // graph falls back to the distance parameter below.
            var assignedStates = mdcParameter.GetAssignedStateFlagsExcept(new System.Enum[] { ssc1MdcValue });

            // The plotted data follows the current MDC source state: in the SSC 1 state it shows
            // the measurement signal, and in any other assigned state it shows the distance
            // parameter value.
            var distanceDataSource = new NumericMdcDependentOverTimeDataSource(mdcParameter);
            distanceDataSource.AddMdcDependentDataSourceSignal(measurementSignal, ssc1MdcValue);
            distanceDataSource.AddMdcDependentDataSourceParameter(distanceParameter, assignedStates);
            _distanceValueChart.AddGraph("Distance", distanceDataSource, SignalColors.OverTimeValueColor);

            // The binary chart shows the SSC 1 state signal itself, drawn in the alert colour.
            var ssc1Source = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>());
            _ssc1BinaryChart.SetGraph("SSC 1", ssc1Source, SignalColors.AlertColor);
        }

        protected override void AddChartSlidersToCharts()
        {
            var ssc1ModeParameter = DeviceModel.GetParameter<Ssc1SwitchModeParameter>();
            // Set point 2 serves as the lower bound and set point 1 as the upper bound of the
            // range slider; set point 1 alone also drives the single-point slider.
            var lowerSwitchPointParameter = DeviceModel.GetParameter<Ssc1SetPoint2Parameter>();
            var upperSwitchPointParameter = DeviceModel.GetParameter<Ssc1SetPoint1Parameter>();

            // Only one slider kind is visible at a time: the range pair in Range mode and the
            // single slider in SinglePoint mode; in any other switch mode neither is shown.
            var rangeModeVisibilityCondition = new StateVisibilityCondition(ssc1ModeParameter, SscSwitchModeParameterBase.States.Range);
            var pointModeVisibilityCondition = new StateVisibilityCondition(ssc1ModeParameter, SscSwitchModeParameterBase.States.SinglePoint);

            // Limitation by the other slider is switched off, so each range handle moves
            // regardless of where the other one sits.
            var rangeSliderConfig = new ChartRangeSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                TitleLowerSlider = lowerSwitchPointParameter.Title,
                TitleUpperSlider = upperSwitchPointParameter.Title,
                ParameterLowerSlider = lowerSwitchPointParameter,
                ParameterUpperSlider = upperSwitchPointParameter,
                VisibilityCondition = rangeModeVisibilityCondition,
                IsLimitationByOtherSliderEnabled = false,
                IsReadOnly = IsMonitoringDoc,
            };

            var pointSliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                Title = "Switch point",
                Parameter = upperSwitchPointParameter,
                VisibilityCondition = pointModeVisibilityCondition,
                IsReadOnly = IsMonitoringDoc,
            };

            var pointSlider = _distanceValueChart.AddSlider(pointSliderConfig);
            var rangeSlider = _distanceValueChart.AddRangeSlider(rangeSliderConfig, true);

            // The polarity parameter switches which bands are shown, using its WindowInner and
            // WindowOuter states: inner or outer bands for the range slider, lower or upper bands
            // for the single switch point.
            var polarityParameter = DeviceModel.GetParameter<Ssc1PolarityParameter>();
            rangeSlider.BindInnerOuterBandVisibilityToParameter(
                polarityParameter,
                PolarityParameterBase.States.WindowInner,
                PolarityParameterBase.States.WindowOuter);
            pointSlider.BindLowerUpperBandVisibilityToParameter(
                polarityParameter,
                PolarityParameterBase.States.WindowInner,
                PolarityParameterBase.States.WindowOuter);
        }

        private void InitializeSsc1BinaryChart()
        {
            var ssc1ChartTitle = new ChartTitle("SSC 1 State over Time");

            // Chart settings for this chart are selected by the Ssc1Binary key.
            _ssc1BinaryChart = AddDeviceDocComponent(
               _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                   ssc1ChartTitle,
                   CreateChartSettingSelector(ChartKeys.Ssc1Binary)));
        }

        private void InitializeMeasurementValueChart()
        {
            // The value axis spans the device's distance range in millimetres, as reported by the
            // device model.
            var measurementValueAxis = new ChartAxisConfig("Distance", Ralrarex.Common.Utils.Unit.Millimeter, DeviceModel.DistanceMinRangeValue, DeviceModel.DistanceMaxRangeValue);

            // With the double-peak addition the title names Distance 1; otherwise it reads, for
            // example, "Distance over Time as Input of SSC 1".
            var distanceName = DeviceModel.HasAddition<DoublePeakMDCAddition>() ? "Distance 1" : "Distance";
            var ssc1OverTimeChartTitle = new ChartTitle($"{distanceName} over Time as Input of SSC 1");

            // The Distance1 settings key is also used by the SSC 2 base for its distance chart.
            _distanceValueChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                    ssc1OverTimeChartTitle,
                    measurementValueAxis,
                    CreateChartSettingSelector(ChartKeys.Distance1)));
        }
    }
}
