/*
 * Shows a sensor's position and speed as line charts over time. UpdateCurrentItem stores the
 * SdlSensor identity, and every chart settings selector is keyed by that identity, its
 * compatibility id and a chart key, so charts can only be added after an SdlSensor item has been
 * set. Subclasses add the charts first and then attach their data sources. Each add tries to link
 * the two charts' X range and cursor, which succeeds once both exist. Disposing the components
 * clears both chart references, so the data source methods and the active flags then treat the
 * charts as absent.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Configuration;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System;
using Ralrarex.Plugins.Sensors.HOGxxx.Help;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Bases
{
    public abstract class ChartDocViewModelBase : DeviceDocBaseViewModel<HOGxxxDeviceModelBase>
    {
        public bool IsMonitoringDoc = false;
        private readonly IChartAreaFactory _chartAreaFactory;
        protected readonly IChartConfigurationManager _chartConfigManager;
        protected readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        /// <summary>
        /// Default chart keys; subclass constructors replace them so each variant reads and saves
        /// its chart settings under its own keys.
        /// </summary>
        protected Enum _speedChartKey = ChartKeys.Speed;
        protected Enum _positionChartKey = ChartKeys.Position;
        /// <summary>
        /// Null until AddPositionValueOverTimeChart runs and again after
        /// DisposeDeviceDocComponents; IsPositionValueChartActive and CreatePositionValueDataSource
        /// test this.
        /// </summary>
        protected ILineOverTimeChartAreaViewModel _positionValueChart;
        private SdlSensorIdentity _sensorIdentity;
        protected ILineOverTimeChartAreaViewModel _speedValueChart;

        protected ChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
            IHelpTipServiceAllocator helpTipServiceAllocator, IChartConfigurationManager chartConfigManager) : base(
            deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _chartConfigManager = chartConfigManager;
        }

        protected bool IsPositionValueChartActive => _positionValueChart != null;

        protected bool IsSpeedValueChartActive => _speedValueChart != null;

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            var sdlSensor = item.ItemModel as SdlSensor;
            // Items whose model is not an SdlSensor are ignored entirely: the previous identity
            // stays and the base class is not told about the item.
            if (sdlSensor == null)
            {
                return;
            }

            // The cast throws if the identity is not an SdlSensorIdentity; it is stored before the
            // base call so the identity is already set when the base class handles the item.
            _sensorIdentity = (SdlSensorIdentity)sdlSensor.Identity;
            base.UpdateCurrentItem(item);
        }

        protected ILineOverTimeChartAreaViewModel AddPositionValueOverTimeChart(string title)
        {
            var chartTitle = new ChartTitle(title);
            _helpTipServiceAllocator.Assign(chartTitle, HelpIds.PositionOverTimeChart);

            Unit unit = DeviceModel.GetSignal<PositionValueSignal>().Unit;
            var yAxis = new ChartAxisConfig("Position", unit, -10.0, 370.0);
            // The chart's settings are looked up with the position key, so the chart area restores
            // its own saved configuration.
            _positionValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, yAxis,
                CreateChartSettingSelector(_positionChartKey)));
            // Binding is tried after each add, but it only takes effect once both charts exist, so
            // the two charts can be added in either order.
            BindFunctionsOfTime(_positionValueChart as IHaveTimeControls, _speedValueChart as IHaveTimeControls);
            return _positionValueChart;
        }

        protected override IChartSettingSelector CreateChartSettingSelector(Enum chartKey)
        {
            // Needs UpdateCurrentItem to have stored an identity first; with none, reading
            // CompatibilityId throws.
            return new ChartSettingSelector(_sensorIdentity, _sensorIdentity.CompatibilityId, chartKey);
        }

        protected ILineOverTimeChartAreaViewModel AddSpeedValueOverTimeChart(string title, float minRange, float maxRange)
        {
            var chartTitle = new ChartTitle(title);
            _helpTipServiceAllocator.Assign(chartTitle, HelpIds.SpeedOverTimeChart);

            Unit unit = DeviceModel.GetSignal<SpeedValueSignal>().Unit;
            // Unlike the position chart, the speed axis range comes from the caller.
            var yAxis = new ChartAxisConfig("Speed", unit, minRange, maxRange);
            _speedValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, yAxis,
                CreateChartSettingSelector(_speedChartKey)));
            BindFunctionsOfTime(_positionValueChart as IHaveTimeControls, _speedValueChart as IHaveTimeControls);
            return _speedValueChart;
        }


        protected void CreatePositionValueDataSource()
        {
            if (_positionValueChart != null)
            {
                // Position samples pass through MeasurementInterpreter before plotting, so
                // negative readings show as their positive equivalent; the speed graph plots raw
                // values.
                var dataSource = new NumericSignalOverTimeWithInterpreterDataSource(
                    DeviceModel.GetSignal<PositionValueSignal>(), MeasurementInterpreter, 1);

                _positionValueChart.AddGraph("Position", dataSource, SignalColors.OverTimeValueColor);
            }
        }

        protected void CreateSpeedValueDataSource()
        {
            if (_speedValueChart != null)
            {
                var dataSource = new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<SpeedValueSignal>(), 1);

                _speedValueChart.AddGraph("Speed", dataSource, SignalColors.OverTimeValueColor);
            }
        }

        /// <summary>
        /// A chart rebuilt while the document is shown takes its saved settings again, the X axis
        /// range among them.
        /// </summary>
        protected void UpdateChartXMaxRange(Visuals.ChartArea.Types.LineOverTimeChartAreaViewModel chart)
        {
            chart?.ReadSettings();
        }

        protected void BindFunctionsOfTime(IHaveTimeControls chart1, IHaveTimeControls chart2)
        {
            // If either chart is missing, nothing is bound.
            if (chart1 != null && chart2 != null)
            {
                // The link runs both ways for both the X-axis maximum range and the X cursor, so
                // changing either on one chart moves the other.
                ChartUtils.BindFunctionOfTimeControlsReciprocal(chart1, chart2,
                    TimeControls.XAxisMaxRange | TimeControls.CursorX);
            }
        }

        protected override void DisposeDeviceDocComponents()
        {
            // The base disposes the components first; the fields are cleared afterwards so later
            // data source calls skip the disposed charts.
            base.DisposeDeviceDocComponents();
            _positionValueChart = null;
            _speedValueChart = null;
        }

        /// <summary>
        /// Adds 360 to negative values and leaves the rest unchanged: -90 becomes 270, and 45 stays
        /// 45.
        /// </summary>
        private double MeasurementInterpreter(double value)
        {
            if (value < 0)
            {
                return 360.0 + value;
            }

            return value;
        }
    }
}
