/*
 * Builds an abstract document view model for switching signal channel 2 (SSC 2) of an RR30 device,
 * pairing a chart of the distance that feeds SSC 2 with a chart of the binary SSC 2 state. The
 * charts are created in InitializeDeviceDocComponents, with their time axes coupled. They are
 * later filled by AddValueOverTimeGraphsToCharts and given set-point sliders by
 * AddChartSlidersToCharts. Because those later steps use the chart fields, creation has to run
 * first. Derived classes set IsMonitoringDoc, which picks the hosting tabbed document and makes
 * the sliders read-only when true.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Distance;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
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
    public abstract class Ssc2DocViewModelBase : DeviceDocBaseViewModel<RR30DeviceModelBase>, IHaveSubTitle
    {
        private readonly IChartAreaFactory _chartAreaFactory;

        private ILineOverTimeChartAreaViewModel _distanceValueChart;

        private IBinaryLineOverTimeChartAreaViewModel _ssc2BinaryChart;

        /// <summary>
        /// Its value is copied into each slider config when the sliders are built, so it has to be
        /// set before AddChartSlidersToCharts runs to affect editability.
        /// </summary>
        protected bool IsMonitoringDoc;

        protected Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.Ssc2;

        public string SubTitle => "Distance";

        /// <summary>
        /// Sort key 1, placing this document after the SSC 1 base, which uses 0.
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // True only for the monitoring tabbed document when the flag is set, and only for the
            // parametrization one when it is not.
            if (IsMonitoringDoc)
            {
                return item is SscsMonitoringTabbedDocViewModel;
            }

            return item is SscsParametrizationTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
            // The binding below needs both chart fields, so both charts are created before it.
            InitializeSsc2BinaryChart();
            InitializeMeasurementValueChart();

            // Keeps all time controls of the distance chart and the state chart in step, in both
            // directions.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(
                _distanceValueChart as IHaveTimeControls,
                _ssc2BinaryChart as IHaveTimeControls,
                TimeControls.All);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            var mdcParameter = DeviceModel.GetParameter<MdcSourceParameter>();
            var measurementSignal = DeviceModel.GetSignal<MeasurementValueSignal>();

            // Only with the double-peak addition does SSC 2 have its own MDC state; without it,
            // SSC 2 reads the same Distance1 state as SSC 1.
            var ssc2MdcValue = DeviceModel.HasAddition<DoublePeakMDCAddition>() ? MdcSourceParameter.States.Ssc2 : MdcSourceParameter.States.Distance1;
            var distanceParameter = DeviceModel.GetParameter<DistanceParameter>();

            // All assigned MDC states except the SSC 2 one; for these the graph shows the distance
            // parameter instead of the live signal.
            var assignedStates = mdcParameter.GetAssignedStateFlagsExcept(new System.Enum[] { ssc2MdcValue });

            // The data source follows the current MDC source state: in the SSC 2 state it plots
            // the measurement signal, and in any of the other assigned states it plots the
            // distance parameter value.
            var distanceDataSource = new NumericMdcDependentOverTimeDataSource(mdcParameter);
            distanceDataSource.AddMdcDependentDataSourceSignal(measurementSignal, ssc2MdcValue);
            distanceDataSource.AddMdcDependentDataSourceParameter(distanceParameter, assignedStates);
            _distanceValueChart.AddGraph("Distance", distanceDataSource, SignalColors.OverTimeValueColor);

            // The state chart plots the SSC 2 state signal in the alert colour.
            var ssc2Source = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc2StateSignal>());
            _ssc2BinaryChart.SetGraph("SSC 2", ssc2Source, SignalColors.AlertColor);
        }

        protected override void AddChartSlidersToCharts()
        {
            var ssc2ModeParameter = DeviceModel.GetParameter<Ssc2SwitchModeParameter>();
            // Set point 2 is the lower range handle and set point 1 the upper one; set point 1 is
            // also the single switch point.
            var lowerSwitchPointParameter = DeviceModel.GetParameter<Ssc2SetPoint2Parameter>();
            var upperSwitchPointParameter = DeviceModel.GetParameter<Ssc2SetPoint1Parameter>();

            // The switch mode decides which sliders appear: the range pair only in Range mode, and
            // the single slider only in SinglePoint mode.
            var rangeModeVisibilityCondition = new StateVisibilityCondition(ssc2ModeParameter, SscSwitchModeParameterBase.States.Range);
            var pointModeVisibilityCondition = new StateVisibilityCondition(ssc2ModeParameter, SscSwitchModeParameterBase.States.SinglePoint);

            // The two handles are not limited by each other, so either can be moved past the
            // other.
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

            // The WindowInner and WindowOuter states of the polarity parameter choose which bands
            // are visible, inner or outer for the range and lower or upper for the single point.
            var polarityParameter = DeviceModel.GetParameter<Ssc2PolarityParameter>();
            rangeSlider.BindInnerOuterBandVisibilityToParameter(
                polarityParameter,
                PolarityParameterBase.States.WindowInner,
                PolarityParameterBase.States.WindowOuter);
            pointSlider.BindLowerUpperBandVisibilityToParameter(
                polarityParameter,
                PolarityParameterBase.States.WindowInner,
                PolarityParameterBase.States.WindowOuter);
        }

        private void InitializeSsc2BinaryChart()
        {
            var ssc2ChartTitle = new ChartTitle("SSC 2 State over Time");

            // Chart settings for this chart are selected by the Ssc2Binary key.
            _ssc2BinaryChart = AddDeviceDocComponent(
               _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
                   ssc2ChartTitle,
                   CreateChartSettingSelector(ChartKeys.Ssc2Binary)));
        }

        private void InitializeMeasurementValueChart()
        {
            // The axis runs from the device model's minimum to maximum distance, in millimetres.
            var measurementValueAxis = new ChartAxisConfig("Distance", Ralrarex.Common.Utils.Unit.Millimeter, DeviceModel.DistanceMinRangeValue, DeviceModel.DistanceMaxRangeValue);

            // The title says Distance 1 when the double-peak addition is present, for example
            // "Distance 1 over Time as Input of SSC 2", and Distance otherwise.
            var distanceName = DeviceModel.HasAddition<DoublePeakMDCAddition>() ? "Distance 1" : "Distance";
            var ssc2OverTimeChartTitle = new ChartTitle($"{distanceName} over Time as Input of SSC 2");

            // It shares the Distance1 settings key with the SSC 1 base's distance chart.
            _distanceValueChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                    ssc2OverTimeChartTitle,
                    measurementValueAxis,
                    CreateChartSettingSelector(ChartKeys.Distance1)));
        }
    }
}
