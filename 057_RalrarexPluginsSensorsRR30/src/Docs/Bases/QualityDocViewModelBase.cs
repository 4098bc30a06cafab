/*
 * Builds the RR30 quality doc from two over-time charts: a binary chart of the quality bit state
 * signal and a line chart of the quality value parameter shown as its input.
 * InitializeDeviceDocComponents creates both charts and stores them in fields. The graph and
 * slider methods then attach data sources and a threshold slider to those charts. The two charts
 * share time controls, and the IsMonitoringDoc flag decides both which tabbed doc the view joins
 * and whether the threshold can be edited.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Plugins.Sensors.RR30.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.RR30.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.RR30.Docs.Bases
{
    public abstract class QualityDocViewModelBase : DeviceDocBaseViewModel<RR30DeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        private IBinaryLineOverTimeChartAreaViewModel _qualityBitBinaryChart;
        private ILineOverTimeChartAreaViewModel _qualityOverTimeLiveChart;
        /// <summary>
        /// False by default; when true the doc joins the monitoring tabbed doc and the threshold
        /// slider becomes read-only.
        /// </summary>
        protected bool IsMonitoringDoc;

        protected QualityDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
            : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.Quality;

        public override int SortingIndex => 3;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            if (!IsMonitoringDoc)
            {
                return item is ParametrizationTabbedDocViewModel;
            }

            return item is MonitoringTabbedDocViewModel;
        }

        #region Initialize DeviceDocComponents

        /// <summary>
        /// The null-conditional call skips the slider, instead of throwing, when the value chart
        /// has not been created yet.
        /// </summary>
        protected override void AddChartSlidersToCharts()
        {
            // The vertical slider marks the quality bit threshold with the area below it filled;
            // it is editable in parametrization and read-only in monitoring.
            var bitThresholdSlider = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                Parameter = DeviceModel.GetParameter<IQualityBitThresholdLongParameter>(),
                IsReadOnly = IsMonitoringDoc,
                IsBackgroundLowerFilled = true
            };

            _qualityOverTimeLiveChart?.AddSlider(bitThresholdSlider);
        }

        /// <summary>
        /// Both chart fields are dereferenced without a null check, so
        /// InitializeDeviceDocComponents must have run first.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts()
        {
            IOverTimeDataSource valueDataSource = new NumericOverTimeParameterDataSource(DeviceModel.GetParameter<IQualityValueLongParameter>());
            _qualityOverTimeLiveChart.AddGraph("Quality value", valueDataSource, SignalColors.OverTimeValueColor);

            IOverTimeDataSource bitDataSource = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<IQualityBitStateSignal>(), false);
            _qualityBitBinaryChart.SetGraph("Quality bit", bitDataSource, SignalColors.AlertColor);
        }

        protected override void InitializeDeviceDocComponents()
        {
            ChartTitle bitChartTitle = new("Quality Bit over Time");
            _qualityBitBinaryChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(bitChartTitle,
                    CreateChartSettingSelector(ChartKeys.QualityBit)));

            // The Y axis is configured from the same quality value parameter that feeds the line
            // graph.
            ChartAxisConfig valueYAxisConfig = new ChartAxisConfig(DeviceModel.GetParameter<IQualityValueLongParameter>());
            ChartTitle valueChartTitle = new("Quality Value over Time as Input of Quality Bit");
            _qualityOverTimeLiveChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(valueChartTitle, valueYAxisConfig,
                    CreateChartSettingSelector(ChartKeys.QualityValue)));

            // The `as` casts yield null for a chart that does not implement IHaveTimeControls; the
            // combined flags name pause state and X axis max range as the controls bound between
            // the two charts.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_qualityOverTimeLiveChart as IHaveTimeControls,
                _qualityBitBinaryChart as IHaveTimeControls,
                TimeControls.IsPaused | TimeControls.XAxisMaxRange);
        }

        #endregion
    }
}
