/*
 * Base view model for documents that show a device's measurement value on two charts.
 * InitializeDeviceDocComponents creates a line chart of the measurement value signal over time and
 * a stationary chart of signal level against measurement value. It registers both through
 * AddDeviceDocComponent and then binds their time controls to each other.
 * AddValueOverTimeGraphsToCharts fills both charts with data sources, so it needs both chart
 * fields to be set already. IsMonitoringDoc is left false here, and it decides which tabbed
 * document a derived document sits under.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;

namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Bases
{
    public abstract class MeasurementDocViewModelBase : DeviceDocBaseViewModel<IPADxxDeviceModel>
    {
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// False unless a derived constructor sets it; IsAssociatedWithItem reads it, so it must be
        /// set before association is queried.
        /// </summary>
        protected bool IsMonitoringDoc;
        /// <summary>
        /// Assigned in InitializeMeasurementValueChart; null until that runs.
        /// </summary>
        protected ILineOverTimeChartAreaViewModel MeasurementValueChart;
        private IStationaryChartAreaViewModel _threePointGraphChart;

        protected MeasurementDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;

            DisplayName = DocTitles.MeasurementValue;
        }

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(Common.PluginInterfaces.IAssociableItem item)
        {
            // With the flag false the document belongs under the parametrization tab, otherwise
            // under the monitoring tab; no other item type matches.
            if (!IsMonitoringDoc)
            {
                return item is Parametrization.ParametrizationTabbedDocViewModel;
            }
            return item is Monitoring.MonitoringTabbedDocViewModel;
        }

        protected override void InitializeDeviceDocComponents()
        {
            InitializeMeasurementValueChart();
            InitializeThreePointGraphChart();
            // The two initializers run first because the binding takes both chart instances, cast
            // to IHaveTimeControls, and requests it for TimeControls.All.
            ChartUtils.BindFunctionOfTimeControlsReciprocal(_threePointGraphChart as IHaveTimeControls, MeasurementValueChart as IHaveTimeControls, TimeControls.All);
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            // The graph parameter is read from the device model as a long? graph; the numbers 100,
            // 90 and 20 go to the data source as they stand.
            var threePointLongDataSource = new ThreePointStationaryDataSourceLong(DeviceModel.GetParameter<IGraphParameter<long?>>(), 100, 90, 20);
            _threePointGraphChart.AddLineGraph(string.Empty, threePointLongDataSource, SignalColors.StationaryValueColor);

            // The over-time graph draws the device's measurement value signal, matching the 0 to
            // 100 percent y-axis set in InitializeMeasurementValueChart.
            var measurementValueFloatDataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<IMeasurementValueSignal>());
            MeasurementValueChart.AddGraph("Measurement value", measurementValueFloatDataSource, SignalColors.OverTimeValueColor);
        }

        private void InitializeMeasurementValueChart()
        {
            var timeOverTimeYConfig = new ChartAxisConfig("Measurement value", Common.Utils.Unit.Percentage, 0.0, 100.0);
            var timeOverTimeTitle = new ChartTitle("Measurement Value over Time");
            MeasurementValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(timeOverTimeTitle, timeOverTimeYConfig, CreateChartSettingSelector(ChartKeys.MeasurementValue)));
        }

        private void InitializeThreePointGraphChart()
        {
            var yConfig = new ChartAxisConfig("Measurement value", Common.Utils.Unit.Percentage, 0.0, 100.0);
            var xConfig = new ChartAxisConfig("Signal level", Common.Utils.Unit.Microampere, 0.0, 120.0);
            var title = new ChartTitle("Signal Level plotted on Measurement Value");

            // The x-axis runs 0 to 120 microampere and the y-axis 0 to 100 percent, and chart
            // settings are keyed by ChartKeys.SignalLevel.
            _threePointGraphChart = AddDeviceDocComponent(_chartAreaFactory.CreateStationaryChartAreaViewModel(title, yConfig, xConfig, CreateChartSettingSelector(ChartKeys.SignalLevel)));
            // This chart's toolbar offers neither y-axis rescaling option nor rectangle zoom.
            _threePointGraphChart.HasToolbarGrowOnlyScaleOptionAxisY = false;
            _threePointGraphChart.HasToolbarAutoScaleOptionAxisY = false;
            _threePointGraphChart.HasToolbarRectangleZoomOption = false;
        }
    }
}
