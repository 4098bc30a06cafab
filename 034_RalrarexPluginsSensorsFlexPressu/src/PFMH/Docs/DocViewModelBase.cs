/*
 * Provides the shared view model for the PFMH device documents, which applies only to DevicePage
 * items. It gathers the parameters the document depends on into one collection. When the document
 * components are initialized, it hides the pending-change count, sets the measurement value
 * warning text, and builds three line-over-time charts for pressure, output current and
 * temperature. Each chart plots a signal and binds its Y axis to device parameters, so the
 * parameters rather than the fixed axis configs decide the final unit and range. Content is
 * activated only after all three charts exist.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Pages;
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Signals;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Docs
{
    public abstract class DocViewModelBase : ShowWhenAllReadDocBaseViewModel<PfmhDeviceModel>
    {
        /// <summary>
        /// Used only in SetupChart to create the chart view models; the three chart fields below
        /// hold what AddDeviceDocComponent returns for each chart.
        /// </summary>
        private readonly IChartAreaFactory _chartAreaFactory;
        private ILineOverTimeChartAreaViewModel? _currentChart;
        private ILineOverTimeChartAreaViewModel? _pressureChart;
        private ILineOverTimeChartAreaViewModel? _temperatureChart;

        protected DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(
            deviceModelManager)
        {
            _chartAreaFactory = chartAreaFactory;
        }

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }

        protected override void SetupRelevantParameterCollection()
        {
            // Every parameter that SetupChart binds an axis unit or range to is in this list, so a
            // new binding there should come with its parameter here. The rest cover the raw and
            // scaled readouts, the cell type and its limits, and the zero and hundred percent
            // pressures.
            var parameterList = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<PressureAtHundredPercentLongParameter>(),
                DeviceModel.GetParameter<PressureUnitParameter>(),
                DeviceModel.GetParameter<CellTypeParameter>(),
                DeviceModel.GetParameter<CellTypeLimitsParameterCalculated>(),
                DeviceModel.GetParameter<PressureAtZeroPercentLongParameter>(),
                DeviceModel.GetParameter<PressureReadOutParameter>(),
                DeviceModel.GetParameter<PressureReadOutScaledParameter>(),
                DeviceModel.GetParameter<AutoAdjustBetaLongParameter>(),
                DeviceModel.GetParameter<TemperatureReadOutParameter>(),
                DeviceModel.GetParameter<TemperatureUnitParameter>(),
                DeviceModel.GetParameter<PressureAtHundredPercentCalculatedFloatParameter>(),
                DeviceModel.GetParameter<PressureAtZeroPercentCalculatedFloatParameter>(),
                DeviceModel.GetParameter<CellPressureMinCalculatedFloatParameter>(),
                DeviceModel.GetParameter<CellPressureMaxCalculatedFloatParameter>(),
                DeviceModel.GetParameter<CurrentLowLimitParameter>(),
                DeviceModel.GetParameter<CurrentUpperLimitParameter>(),
                DeviceModel.GetParameter<TemperatureRangeMinFloatParameter>(),
                DeviceModel.GetParameter<TemperatureRangeMaxFloatParameter>()
            };
            
            _parameterCollection = new ParameterCollection(parameterList);
        }

        protected override string GetAdditionalBusyIndicatorText()
        {
            return "Loading parameters";
        }

        protected override void InitializeDeviceDocComponents()
        {
            // Pending changes are shown without a count, and the measurement value warning gets
            // its additional text before SetupChart adds the charts.
            PendingChangesViewModel.ShowPendingChangeCount = false;
            PendingChangesViewModel.SetAdditionalTextToMeasurementValueWarning();

            SetupChart();
        }

        private void SetupChart()
        {
            // The pressure axis starts with the full double range in Unit.Bar. The two bindings
            // below then take the unit from the pressure unit parameter and the limits from the
            // calculated cell pressure min and max.
            _pressureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Pressure over Time"),
                new ChartAxisConfig("Pressure", Unit.Bar, double.MinValue, double.MaxValue)
            ));

            _pressureChart.BindAxisYUnitToParameter(DeviceModel.GetParameter<PressureUnitParameter>());
            _pressureChart.BindAxisYRangeToParameters(DeviceModel.GetParameter<CellPressureMinCalculatedFloatParameter>(), DeviceModel.GetParameter<CellPressureMaxCalculatedFloatParameter>());

            var pressureDataSource =
                new NumericSignalOverTimeDataSource(
                    DeviceModel.GetSignal<MeasurementValueSignal>());
            _pressureChart.AddGraph("Pressure", pressureDataSource, SignalColors.OverTimeValueColor);

            // No unit binding follows, so this chart keeps Unit.Milliampere; only its -500 to 500
            // range is replaced, by the current limit parameters.
            _currentChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Output current over Time"),
                new ChartAxisConfig("Current", Unit.Milliampere, -500, 500)));

            var currentDataSource =
                new NumericSignalOverTimeDataSource(
                    DeviceModel.GetSignal<CurrentValueSignal>());
            _currentChart.AddGraph("Current", currentDataSource, SignalColors.OverTimeValueColor);
            // Unlike the pressure and temperature range bindings, this call passes an extra
            // argument of 0.001 along with the two limit parameters.
            _currentChart.BindAxisYRangeToParameters(
                DeviceModel.GetParameter<CurrentLowLimitParameter>(),
                DeviceModel.GetParameter<CurrentUpperLimitParameter>(),
                0.001f);

            // Starts at -500 to 500 in Unit.Celsius, then takes both its unit and its range from
            // the temperature parameters, the same way the pressure chart does.
            _temperatureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
                new ChartTitle("Temperature over Time"),
                new ChartAxisConfig("Temperature", Unit.Celsius, -500, 500)));

            var temperatureDataSource =
                new NumericSignalOverTimeDataSource(
                    DeviceModel.GetSignal<TemperatureValueSignal>());
            _temperatureChart.AddGraph("Temperature", temperatureDataSource, SignalColors.OverTimeValueColor);
            _temperatureChart.BindAxisYUnitToParameter(DeviceModel.GetParameter<TemperatureUnitParameter>());
            _temperatureChart.BindAxisYRangeToParameters(
                DeviceModel.GetParameter<TemperatureRangeMinFloatParameter>(),
                DeviceModel.GetParameter<TemperatureRangeMaxFloatParameter>());
            
            // Called last, so the content is activated only once all three charts have been added.
            ActivateContent();
        }
    }
}
