/*
 * Builds a data-acquisition document for an O500 device model with two line-over-time charts, one
 * for the measured distance and one for the quality value. InitializeDeviceDocComponents creates
 * both charts through the injected factory and stores them in fields. The graph and slider
 * overrides then attach data sources and a threshold slider to those stored charts, so they depend
 * on initialization having run first. The IsMonitoringDoc flag, set by derived classes, decides
 * which tabbed document this one belongs to and whether the threshold slider is editable.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Bases
{
    public abstract class DataAcquisitionDocViewModelBase : DeviceDocBaseViewModel<O500DeviceModelBase>
    {
        private readonly IChartAreaFactory _chartAreaFactory;

        private ILineOverTimeChartAreaViewModel _distanceValueChart;
        private ILineOverTimeChartAreaViewModel _qualityValueChart;

        /// <summary>
        /// Defaults to false, which associates the document with parametrization and leaves the
        /// threshold slider editable. It is read when the slider config is built, so it must be set
        /// before AddChartSlidersToCharts runs.
        /// </summary>
        protected bool IsMonitoringDoc;
        
        protected DataAcquisitionDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) 
            : base(deviceModelManager) {

            _chartAreaFactory = chartAreaFactory;
        }

        public override string DisplayName => DocTitles.DataAcquisition;

        public override int SortingIndex => 1;
        
        public override bool IsAssociatedWithItem(IAssociableItem item) {
            return IsMonitoringDoc 
                ? item is Docs.Monitoring.MonitoringTabbedDocViewModel 
                : item is Docs.Parametrization.ParametrizationTabbedDocViewModel;
        }
        
        protected override void InitializeDeviceDocComponents() {
            InitializeMeasurementValueChart();
            InitializeQualityValueChart();
        }
        
        /// <summary>
        /// Both chart fields stay null until InitializeDeviceDocComponents has run, so calling this
        /// earlier would throw a NullReferenceException.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts() {
            var measurementValueSignal = DeviceModel.GetSignal<IMeasurementValueSignal>();
            var qualityValueParameter = DeviceModel.GetParameter<QualityValueLongParameter>();
            
            var distanceValueDataSource = new NumericSignalOverTimeDataSource(measurementValueSignal, 1);
            var qualityValueDataSource = new NumericOverTimeParameterDataSource(qualityValueParameter, null);
            
            _distanceValueChart.AddGraph("Distance Value", distanceValueDataSource, SignalColors.OverTimeValueColor);
            _qualityValueChart.AddGraph("Quality Value", qualityValueDataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// The slider goes only on the quality chart and is bound to the quality-bit threshold
        /// parameter. The background below the threshold is filled and the area above it is not.
        /// </summary>
        protected override void AddChartSlidersToCharts() {
            var qualityBitThresholdParameter = DeviceModel.GetParameter<QualityBitThresholdLongParameter>();
            var chartSliderConfig = new ChartSliderConfig {
                Orientation = SliderOrientation.Vertical,
                Title = "Threshold",
                Parameter = qualityBitThresholdParameter,
                IsBackgroundLowerFilled = true,
                IsBackgroundUpperFilled = false,
                IsReadOnly = IsMonitoringDoc
            };
            _qualityValueChart.AddSlider(chartSliderConfig);
        }
        
        private void InitializeMeasurementValueChart() {
            // The axis limits follow the device's distance range, so a range of (100, 600) gives
            // an axis running from 100 to 600.
            var distanceRange = DeviceModel.GetDistanceRange();
            var minmaxRange = (distanceRange.Item1, distanceRange.Item2);
            var chartAxisConfig = new Ralrarex.Visuals.ChartArea.Charts.Axes.ChartAxisConfig("Distance Value", Ralrarex.Common.Utils.Unit.None, minmaxRange.Item1, minmaxRange.Item2);
            var title = new ChartTitle("Distance Value over Time");
            var overTimeChartAreaVm = _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(title, chartAxisConfig, 
                CreateChartSettingSelector(ChartKeys.IntensityValue));
            // The returned component is kept so that later overrides can add graphs to this chart.
            _distanceValueChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(overTimeChartAreaVm);
        }
        
        private void InitializeQualityValueChart() {
            // Unlike the distance axis, the quality axis has fixed limits of 0 to 3000, whatever
            // the device reports.
            var chartAxisConfig = new Ralrarex.Visuals.ChartArea.Charts.Axes.ChartAxisConfig("Quality Value", Ralrarex.Common.Utils.Unit.None, 0, 3000);
            var title = new ChartTitle("Quality over Time");
            var overTimeChartAreaVm = _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(title, chartAxisConfig, 
                CreateChartSettingSelector(ChartKeys.IntensityValue));
            _qualityValueChart = AddDeviceDocComponent<ILineOverTimeChartAreaViewModel>(overTimeChartAreaVm);
        }
    }
}
