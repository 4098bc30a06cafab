/*
 * Builds a chart document for AxMulti devices with one line-over-time chart of the measurement
 * value signal. The chart is labelled with the physical quantity of the device's measure unit, and
 * its Y axis spans the signal's min and max. Initialization creates the chart and stores it in a
 * field, and a later hook plots the signal into it. While the document is active, unit changes on
 * the function parameter relabel the chart and base signal changes reset its Y range.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.AxMulti.Pages;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
namespace Ralrarex.Plugins.Sensors.AxMulti.Docs;

    public abstract class ChartDocBaseViewModel : DeviceDocBaseViewModel<AxMultiDeviceModelBase> {
        private readonly IChartAreaFactory _chartAreaFactory;
        /// <summary>
        /// Kept only so the unit-changed handler can be removed on deactivation; it stays null
        /// until initialization.
        /// </summary>
        private ILongParameter? _functionParameter;
        private ILineOverTimeChartAreaViewModel? _measurementValueChart;
        private IMeasurementValueSignal? _measurementValueSignal;

        /// <summary>
        /// Each concrete document states whether it is the monitoring variant.
        /// </summary>
        protected abstract bool IsMonitoringDoc { get; }

        protected ChartDocBaseViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
            base(deviceModelManager) {
            _chartAreaFactory = chartAreaFactory;
        }

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem? item) {
            return item is DevicePage;
        }

        /// <summary>
        /// Sets all three fields; the activation handlers and the graph hook read them afterwards.
        /// </summary>
        protected override void InitializeDeviceDocComponents() {
            _functionParameter = DeviceModel.GetParameter<IDeviceFunctionParameter>();
            _measurementValueSignal = DeviceModel.GetSignal<IMeasurementValueSignal>();
            string physicalQuantity = EnumUtils.GetPhysicalQuantity(DeviceModel.GetMeasureUnit());
            // The Y axis starts at the signal's min and max, and the function parameter supplies
            // its unit.
            ChartAxisConfig chartAxisConfig = new ChartAxisConfig(physicalQuantity, _functionParameter.Unit,
                _measurementValueSignal.MinValue, _measurementValueSignal.MaxValue);

            ChartTitle chartTitle = new ChartTitle(physicalQuantity + " over Time");
            // The chart is created with a settings selector keyed by ChartKeys.MeasurementValue
            // and stored so later steps can update it.
            _measurementValueChart = AddDeviceDocComponent(
                _chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle,
                    chartAxisConfig, CreateChartSettingSelector(ChartKeys.MeasurementValue)));
        }

        /// <summary>
        /// Needs InitializeDeviceDocComponents to have run, because the chart field is only
        /// assigned there.
        /// </summary>
        protected override void AddValueOverTimeGraphsToCharts() {
            NumericSignalOverTimeDataSource measurementValueOverTimeDataSource =
                new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<IMeasurementValueSignal>());
            _measurementValueChart!.AddGraph(EnumUtils.GetPhysicalQuantity(DeviceModel.GetMeasureUnit()),
                measurementValueOverTimeDataSource, SignalColors.OverTimeValueColor);
        }

        /// <summary>
        /// Subscribes only after base activation, and only to sources that initialization found.
        /// </summary>
        protected override async Task OnActivateAsync(CancellationToken cancellationToken) {
            await base.OnActivateAsync(cancellationToken);
            if (_functionParameter is not null) {
                _functionParameter.UnitChanged += FunctionParameter_OnUnitChanged;
            }

            if (_measurementValueSignal is not null) {
                _measurementValueSignal.BaseSignalChanged += MeasurementValueSignal_OnBaseSignalChanged;
            }

            // Refreshes title, label and unit right away, so a unit change made while the document
            // was inactive still shows.
            UpdateMeasurementChart();
        }

        /// <summary>
        /// Unsubscribing mirrors activation, so repeated activate and deactivate cycles do not
        /// stack duplicate handlers.
        /// </summary>
        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken) {
            if (_functionParameter is not null) {
                _functionParameter.UnitChanged -= FunctionParameter_OnUnitChanged;
            }

            if (_measurementValueSignal is not null) {
                _measurementValueSignal.BaseSignalChanged -= MeasurementValueSignal_OnBaseSignalChanged;
            }

            await base.OnDeactivateAsync(close, cancellationToken);
        }

        /// <summary>
        /// Only subscribed when the signal is non-null, so the null-forgiving access is covered by
        /// the check in OnActivateAsync.
        /// </summary>
        private void MeasurementValueSignal_OnBaseSignalChanged(object? sender, EventArgs e) {
            _measurementValueChart!.SetAxisYRangeByCode(_measurementValueSignal!.MinValue,
                _measurementValueSignal.MaxValue);
        }

        private void FunctionParameter_OnUnitChanged(object? sender, UnitChangedEventArgs e) {
            UpdateMeasurementChart();
        }

        /// <summary>
        /// Reads the measure unit fresh each time; for a quantity X the title becomes "X over
        /// Time", the Y label X and the Y unit the measure unit.
        /// </summary>
        private void UpdateMeasurementChart() {
            var physicalQuantity = EnumUtils.GetPhysicalQuantity(DeviceModel.GetMeasureUnit());
            _measurementValueChart!.Title = physicalQuantity + " over Time";
            _measurementValueChart.AxisYLabel = physicalQuantity;
            _measurementValueChart.AxisYUnit = DeviceModel.GetMeasureUnit();
        }
    }
