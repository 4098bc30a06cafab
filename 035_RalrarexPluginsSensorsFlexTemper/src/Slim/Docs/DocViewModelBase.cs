/*
 * Builds the live line-over-time charts on a device page for the slim temperature models and keeps
 * them in step with device settings. Activation rebuilds the charts for the model's family and
 * subscribes to parameter changes, and deactivation removes the same handlers. A sensor-type or
 * input-signal change rebuilds the whole chart set. A temperature-unit change only switches the
 * temperature axis unit and clears its data. Each chart field keeps the chart last assigned to it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.PendingChanges;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.Docs;

/// <summary>
/// The generic argument fixes DeviceModel to FlexTopSlimDeviceModelBase. The two concrete model
/// families are told apart with runtime type checks: FlexTopExcept2203DeviceModelBase versus
/// FlexTop2203DeviceModel.
/// </summary>
public abstract class DocViewModelBase : DeviceDocBaseViewModel<FlexTopSlimDeviceModelBase> {
    private readonly IChartAreaFactory _chartAreaFactory;
    /// <summary>
    /// These fields are set only by the two setup methods. A field the current branch does not
    /// assign keeps any chart from an earlier rebuild.
    /// </summary>
    private ILineOverTimeChartAreaViewModel _outputCurrentChart;
    private ILineOverTimeChartAreaViewModel _resistanceChart;
    private ILineOverTimeChartAreaViewModel _temperatureChart;
    private ILineOverTimeChartAreaViewModel _voltageChart;

    protected DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager) {
        _chartAreaFactory = chartAreaFactory;
    }

    public override bool IsAssociatedWithItem(IAssociableItem item) {
        return item is DevicePage;
    }

    /// <summary>
    /// Charts are rebuilt before the handlers are attached and before base.ActivateContent runs.
    /// Non-2203 models watch the sensor type class and 2203 models watch the input signal. Both
    /// families also watch the temperature unit.
    /// </summary>
    protected override void ActivateContent() {
        UpdateActiveCharts();

        if (DeviceModel is FlexTopExcept2203DeviceModelBase) {
            DeviceModel.GetParameter<SensorTypeClassParameter>().ValueChanged += SensorTypeClass_ValueChanged;
            DeviceModel.GetParameter<TemperatureUnitVirtualParameter>().ValueChanged += TemperatureUnit_ValueChanged;
        }
        else if (DeviceModel is FlexTop2203DeviceModel) {
            DeviceModel.GetParameter<InputSignalParameter>().ValueChanged += InputSignalParameter_ValueChanged;
            DeviceModel.GetParameter<TemperatureUnitVirtualParameter>().ValueChanged += TemperatureUnit_ValueChanged;
        }
        base.ActivateContent();
    }

    /// <summary>
    /// The type checks and parameters here must mirror ActivateContent exactly. A mismatch would
    /// leave a handler attached to the device model after the page is deactivated.
    /// </summary>
    protected override void DeactivateContent() {
        if (DeviceModel is FlexTopExcept2203DeviceModelBase) {
            DeviceModel.GetParameter<SensorTypeClassParameter>().ValueChanged -= SensorTypeClass_ValueChanged;
            DeviceModel.GetParameter<TemperatureUnitVirtualParameter>().ValueChanged -= TemperatureUnit_ValueChanged;
        }
        else if (DeviceModel is FlexTop2203DeviceModel) {
            DeviceModel.GetParameter<InputSignalParameter>().ValueChanged -= InputSignalParameter_ValueChanged;
            DeviceModel.GetParameter<TemperatureUnitVirtualParameter>().ValueChanged -= TemperatureUnit_ValueChanged;
        }
        base.DeactivateContent();
    }

    /// <summary>
    /// Only adjusts the pending-changes panel: the change count is hidden and extra text is added
    /// to the measurement-value warning.
    /// </summary>
    protected override void InitializeDeviceDocComponents() {
        PendingChangesViewModel.ShowPendingChangeCount = false;
        PendingChangesViewModel.SetAdditionalTextToMeasurementValueWarning();
    }

    /// <summary>
    /// The input signal picks the first chart. The ThermoCouple state gives a Celsius temperature
    /// chart from -200 to 1500, and any other value gives a millivolt voltage chart from -10 to
    /// 100. An output-current chart over 0 to 30 mA is always added second.
    /// </summary>
    private void SetupChartFor_2203() {
        if (DeviceModel.GetParameter<InputSignalParameter>().Value == (long)InputSignalParameter.States.ThermoCouple) {
            _temperatureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle("Temperature"), new ChartAxisConfig("Temperature", Unit.Celsius, -200, 1500), CreateChartSettingSelector(ChartKeys.Temperature)));
            NumericSignalOverTimeDataSource temperatureDataSource = new(DeviceModel.GetSignal<MeasurementValueSignal>(), 1);
            _temperatureChart.AddGraph("Temperature", temperatureDataSource, SignalColors.OverTimeValueColor);
        }
        else {
            _voltageChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle("Voltage"), new ChartAxisConfig("Voltage", Unit.Millivolt, -10, 100), CreateChartSettingSelector(ChartKeys.Voltage)));
            NumericSignalOverTimeDataSource voltageDataSource = new(DeviceModel.GetSignal<VoltageMeasurementValueSignal>(), 1);
            _voltageChart.AddGraph("Voltage", voltageDataSource, SignalColors.OverTimeValueColor);
        }

        _outputCurrentChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle("Output Current"), new ChartAxisConfig("Output Current", Unit.Milliampere, 0, 30), CreateChartSettingSelector(ChartKeys.OutputCurrent)));
        NumericSignalOverTimeDataSource outputCurrentDataSource = new(DeviceModel.GetSignal<OutputCurrentMeasurementValueSignal>(), 1);
        _outputCurrentChart.AddGraph("Output Current", outputCurrentDataSource, SignalColors.OverTimeValueColor);
    }

    /// <summary>
    /// RTD sensor classes get a Celsius temperature chart from -200 to 850 by default, and for a
    /// Te2Ter8DeviceModel the axis narrows to -50 to 250. Any other class gets a resistance chart
    /// from 0 to 1000 ohm. The output-current chart follows in every case.
    /// </summary>
    private void SetupChartFor_2202_2204_TE2_TER8() {
        if (DeviceModel.GetParameter<SensorTypeClassParameter>().IsRtd()) {
            int minYAxisValue = -200;
            int maxYAxisValue = 850;
            if (DeviceModel is Te2Ter8DeviceModel) {
                minYAxisValue = -50;
                maxYAxisValue = 250;
            }
            _temperatureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle("Temperature"), new ChartAxisConfig("Temperature", Unit.Celsius, minYAxisValue, maxYAxisValue), CreateChartSettingSelector(ChartKeys.Temperature)));
            NumericSignalOverTimeDataSource temperatureDataSource = new(DeviceModel.GetSignal<MeasurementValueSignal>(), 1);
            _temperatureChart.AddGraph("Temperature", temperatureDataSource, SignalColors.OverTimeValueColor);
        }
        else {
            _resistanceChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle("Resistance"), new ChartAxisConfig("Resistance", Unit.Ohm, 0, 1000), CreateChartSettingSelector(ChartKeys.Resistance)));
            NumericSignalOverTimeDataSource resistanceDataSource = new(DeviceModel.GetSignal<OhmMeasurementValueSignal>(), 1);
            _resistanceChart.AddGraph("Resistance", resistanceDataSource, SignalColors.OverTimeValueColor);
        }

        _outputCurrentChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(new ChartTitle("Output Current"), new ChartAxisConfig("Output Current", Unit.Milliampere, 0, 30), CreateChartSettingSelector(ChartKeys.OutputCurrent)));
        NumericSignalOverTimeDataSource outputCurrentDataSource = new(DeviceModel.GetSignal<OutputCurrentMeasurementValueSignal>(), 1);
        _outputCurrentChart.AddGraph("Output Current", outputCurrentDataSource, SignalColors.OverTimeValueColor);
    }

    /// <summary>
    /// Calls base.ActivateContent rather than the override, so the rebuild does not subscribe the
    /// handlers a second time.
    /// </summary>
    private void InputSignalParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e) {
        UpdateActiveCharts();
        base.ActivateContent();
    }

    private void SensorTypeClass_ValueChanged(object sender, ValueChangedEventArgs<object> e) {
        UpdateActiveCharts();
        base.ActivateContent();
    }

    /// <summary>
    /// Any unit GetUnit returns other than Celsius is shown as Fahrenheit. ResetData then clears
    /// the plotted points, so the chart restarts under the new axis unit.
    /// </summary>
    private void TemperatureUnit_ValueChanged(object sender, ValueChangedEventArgs<object> e) {
        if (DeviceModel.GetParameter<TemperatureUnitVirtualParameter>().GetUnit() == Unit.Celsius) {
            _temperatureChart.AxisYUnit = Unit.Celsius;
        }
        else {
            _temperatureChart.AxisYUnit = Unit.Fahrenheit;
        }

        _temperatureChart.ResetData();
    }

    /// <summary>
    /// DisposeDeviceDocComponents runs first, so charts added by the previous call do not stay
    /// alongside the new ones. A model of neither family ends with no charts.
    /// </summary>
    private void UpdateActiveCharts() {
        DisposeDeviceDocComponents();

        if (DeviceModel is FlexTopExcept2203DeviceModelBase) {
            SetupChartFor_2202_2204_TE2_TER8();
        }
        else if (DeviceModel is FlexTop2203DeviceModel) {
            SetupChartFor_2203();
        }
    }
}
