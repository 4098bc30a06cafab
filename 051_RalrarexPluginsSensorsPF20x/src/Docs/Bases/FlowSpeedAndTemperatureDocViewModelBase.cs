/*
 * Builds a document of three line charts over time, for flow speed, temperature and flow volume,
 * each fed from the matching signal of the PF20x device model. InitializeDeviceDocComponents must
 * run before activation: it fetches the temperature unit parameter and creates the charts that
 * ActivateContent and the graph methods then use. While the document is active, a change to the
 * temperature unit parameter updates the temperature chart's unit and Y range and rebuilds its
 * graph. Deactivation detaches that handler, and subclasses only supply IsMonitoringDoc.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PF20x.Docs.Bases
{
    public abstract class FlowSpeedAndTemperatureDocViewModelBase : DeviceDocBaseViewModel<IPF20xDeviceModel>
    {
        /// <summary>
        /// Factory for all three chart view models, used only while InitializeDeviceDocComponents
        /// runs.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;
        
        /// <summary>
        /// The chart fields stay null until InitializeDeviceDocComponents assigns them through
        /// AddDeviceDocComponent.
        /// </summary>
        private ILineOverTimeChartAreaViewModel _temperatureChart;
        private ILineOverTimeChartAreaViewModel _flowSpeedChart;
        private ILineOverTimeChartAreaViewModel _flowVolumeChart;

        /// <summary>
        /// Supplies the temperature unit and its Limiter Min/Max; it is read on activation and
        /// again on every ValueChanged.
        /// </summary>
        private Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Providing.ITemperatureUnitPropertyProvidingParameter _temperatureUnitPropertyProvidingParameter;
        
        protected abstract bool IsMonitoringDoc { get; }

        protected FlowSpeedAndTemperatureDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager)
        {
            DisplayName = DocTitles.FlowSpeedAndTemperature;
            _chartAreaFactory = chartAreaFactory;
        }

        protected override void ActivateContent()
        {
            // Unit and range are pushed before subscribing, so the chart already matches the
            // current parameter before the handler can fire.
            UpdateUnitOnTemperatureChart();
            UpdateRangeOnTemperatureChart();
            _temperatureUnitPropertyProvidingParameter.ValueChanged += TemperatureUnitPropertyProvidingParameter_ValueChanged;

            base.ActivateContent();
        }

        protected override void DeactivateContent()
        {
            // The null guard covers the case where the parameter was never resolved; removing the
            // handler stops a deactivated doc from reacting to unit changes.
            base.DeactivateContent();
            
            if (_temperatureUnitPropertyProvidingParameter != null)
            {
                _temperatureUnitPropertyProvidingParameter.ValueChanged -= TemperatureUnitPropertyProvidingParameter_ValueChanged;
            }
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Fetched before the charts are created; ActivateContent relies on this field being
            // set.
            _temperatureUnitPropertyProvidingParameter = DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Providing.ITemperatureUnitPropertyProvidingParameter>();
            
            // The creation order sets the order of components added through AddDeviceDocComponent:
            // flow speed, then temperature, then flow volume.
            InitializeFlowSpeedChart();
            InitializeTemperatureChart();
            InitializeFlowVolumeChart();
        }

        protected override void AddValueOverTimeGraphsToCharts()
        {
            AddValueOverTimeGraphToTemperatureChart();
            AddValueOverTimeGraphToFlowSpeedChart();
            AddValueOverTimeGraphToFlowVolumeChart();
        }

        private void InitializeFlowSpeedChart()
        {
            // Fixed Y axis from 0 to 4 m/s.
            ChartAxisConfig flowSpeedAxisConfig = new ChartAxisConfig("Flow speed", Common.Utils.Unit.MeterPerSecond, min: 0, max: 4);
            ChartTitle chartTitle = new ChartTitle("Flow Speed over Time");

            _flowSpeedChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, flowSpeedAxisConfig, CreateChartSettingSelector(ChartKeys.FlowSpeed)));
        }

        private void InitializeTemperatureChart()
        {
            // The Celsius axis from -25 to 150 is only the starting value; on activation
            // UpdateUnitOnTemperatureChart and UpdateRangeOnTemperatureChart replace the unit and
            // range with values from the parameter.
            ChartAxisConfig temperatureAxisConfig = new ChartAxisConfig("Temperature", Common.Utils.Unit.Celsius, min: -25, max: 150);
            ChartTitle chartTitle = new ChartTitle("Temperature over Time");

            _temperatureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, temperatureAxisConfig, CreateChartSettingSelector(ChartKeys.Temperature)));
        }

        private void InitializeFlowVolumeChart()
        {
            ChartAxisConfig flowVolumeChartAxisConfig = new ChartAxisConfig("Flow volume", Common.Utils.Unit.VolumeInCubicMeter, min: 0, max: 100000);
            ChartTitle chartTitle = new ChartTitle("Flow Volume over Time");

            _flowVolumeChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, flowVolumeChartAxisConfig, CreateChartSettingSelector(ChartKeys.FlowVolume)));
            // Auto-scaling lets the Y axis follow the plotted values instead of staying fixed at
            // the configured 0 to 100000 m³.
            _flowVolumeChart.AutoScaleYIsActive = true;
        }

        private void AddValueOverTimeGraphToTemperatureChart()
        {
            ITemperatureSignal temperatureSignal = DeviceModel.GetSignal<ITemperatureSignal>();
            // Each call creates a fresh data source bound to the signal, and
            // ReInitializeValueOverTimeGraphOnTemperatureChart relies on this when it rebuilds the
            // graph.
            NumericSignalOverTimeDataSource dataSource = new NumericSignalOverTimeDataSource(temperatureSignal, 1);

            _temperatureChart.AddGraph("Temperature", dataSource, SignalColors.OverTimeValueColor);
        }

        private void AddValueOverTimeGraphToFlowSpeedChart()
        {
            IFlowSpeedSignal flowSpeedSignal = DeviceModel.GetSignal<IFlowSpeedSignal>();
            NumericSignalOverTimeDataSource dataSource = new NumericSignalOverTimeDataSource(flowSpeedSignal, 1);

            _flowSpeedChart.AddGraph("Flow speed", dataSource, SignalColors.OverTimeValueColor);
        }

        private void AddValueOverTimeGraphToFlowVolumeChart()
        {
            FlowVolumeSignal flowVolumeSignal = DeviceModel.GetSignal<FlowVolumeSignal>();
            NumericSignalOverTimeDataSource dataSource = new NumericSignalOverTimeDataSource(flowVolumeSignal, 1);
            
            _flowVolumeChart.AddGraph("Flow volume", dataSource, SignalColors.OverTimeValueColor);
        }

        private void UpdateUnitOnTemperatureChart()
        {
            // Falls back to Celsius when no parameter was found; otherwise the axis takes whatever
            // unit the parameter currently reports.
            _temperatureChart.AxisYUnit = _temperatureUnitPropertyProvidingParameter?.Unit ?? Common.Utils.Unit.Celsius;
        }

        private void UpdateRangeOnTemperatureChart()
        {
            // Returns early if the temperature chart has not been created yet.
            if (_temperatureChart is null) return;
            
            // The range comes from the parameter's limiter, so the axis follows the limits that
            // belong to the currently selected unit.
            double minValue = _temperatureUnitPropertyProvidingParameter.Limiter.Min;
            double maxValue = _temperatureUnitPropertyProvidingParameter.Limiter.Max;
            _temperatureChart.SetAxisYRangeByCode(minValue, maxValue);
        }

        private void ReInitializeValueOverTimeGraphOnTemperatureChart()
        {
            // The old graph is cleared first so that a second graph is not stacked on the chart;
            // then a new one is bound to the temperature signal and refreshing is restarted.
            _temperatureChart.ClearGraphs();
            AddValueOverTimeGraphToTemperatureChart();
            _temperatureChart.StartRefreshTrigger();
        }

        private void TemperatureUnitPropertyProvidingParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // Unit first, then range, then graph, so the new graph is added only after the axis
            // reflects the new unit.
            UpdateUnitOnTemperatureChart();
            UpdateRangeOnTemperatureChart();

            ReInitializeValueOverTimeGraphOnTemperatureChart();
        }
    }
}
