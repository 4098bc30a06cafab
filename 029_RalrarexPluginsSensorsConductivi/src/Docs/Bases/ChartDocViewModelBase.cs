/*
 * Drives a document with two time charts. One shows the measured value and switches between
 * conductivity and concentration with the measurement mode parameter. The other shows media
 * temperature, and its Y axis follows the temperature unit parameter.
 * InitializeDeviceDocComponents creates both charts, fetches both parameters and subscribes to
 * them. Activation subscribes again and refreshes both charts, deactivation and disposal
 * unsubscribe, and the two charts' time controls are bound to each other. The Update methods
 * dereference the chart and parameter fields, so initialization must come first.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Bases;

public abstract class ChartDocViewModelBase : DeviceDocBaseViewModel<ConductivityDeviceModelBase>
{
    private readonly IChartAreaFactory _chartAreaFactory;

    /// <summary>
    /// Starts as Unit.None, so the temperature axis is created without a unit.
    /// UpdateTemperatureChart at the end of InitializeCharts sets the real unit straight away.
    /// </summary>
    private Unit _currentTemperatureUnit = Unit.None;

    private IMeasurementModeParameter _measurementModeParameter;

    private ILineOverTimeChartAreaViewModel _measurementValueChart;

    private ChartAxisConfig _measurementValueChartAxis;

    private ChartTitle _measurementValueChartTitle;

    private ILineOverTimeChartAreaViewModel _mediaTemperatureChart;

    private ITemperatureUnitParameter _temperatureUnitParameter;

    protected ChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) : base(deviceModelManager) =>
        _chartAreaFactory = chartAreaFactory;

    protected override void ActivateContent()
    {
        base.ActivateContent();

        // InitializeCharts has already subscribed, so removing before adding keeps exactly one
        // subscription. Without the removal, each change would run the handler twice.
        _measurementModeParameter.ValueChanged -= MeasurementModeParameter_ValueChanged;
        _measurementModeParameter.ValueChanged += MeasurementModeParameter_ValueChanged;

        // Handlers are detached while the doc is inactive, so the chart is refreshed here to pick
        // up any mode change missed in the meantime.
        UpdateMeasurementModeChart();

        _temperatureUnitParameter.ValueChanged -= TemperatureUnitParameterOnValueChanged;
        _temperatureUnitParameter.ValueChanged += TemperatureUnitParameterOnValueChanged;

        // Catches up on any temperature unit change made while the doc was inactive.
        UpdateTemperatureChart();
    }

    protected override void DeactivateContent()
    {
        base.DeactivateContent();

        // Only the event handlers are detached. The charts themselves stay until
        // DisposeDeviceDocComponents runs.
        DisposeParameterSubscriptions();
    }

    protected override void InitializeDeviceDocComponents()
    {
        InitializeCharts();
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        // UpdateMeasurementModeChart clears the measurement chart and adds one graph for the
        // current mode, so no separate graph is added for it here.
        UpdateMeasurementModeChart();
        var temperatureDataSource =
            new NumericSignalOverTimeDataSource(DeviceModel.GetSignal<ITemperatureSignal>(), 1);

        _mediaTemperatureChart.AddGraph("Media temperature", temperatureDataSource,
            SignalColors.OverTimeValueColor);
    }

    protected override void DisposeDeviceDocComponents()
    {
        DisposeParameterSubscriptions();

        base.DisposeDeviceDocComponents();
    }

    /// <summary>
    /// The null checks let this run on deactivation or disposal even if InitializeCharts never set
    /// the fields.
    /// </summary>
    private void DisposeParameterSubscriptions()
    {
        if (_measurementModeParameter != null)
        {
            _measurementModeParameter.ValueChanged -= MeasurementModeParameter_ValueChanged;
        }

        if (_temperatureUnitParameter != null)
        {
            _temperatureUnitParameter.ValueChanged -= TemperatureUnitParameterOnValueChanged;
        }
    }

    private void InitializeCharts()
    {
        // The title and axis start empty; UpdateMeasurementModeChart sets the label, unit, title
        // and Y range from the current mode.
        _measurementValueChartTitle = new ChartTitle(string.Empty);
        _measurementValueChartAxis = new ChartAxisConfig(string.Empty, Unit.None);
        _measurementValueChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
            _measurementValueChartTitle, _measurementValueChartAxis, CreateChartSettingSelector(ChartKeys.MeasurementValue)));

        _measurementModeParameter = DeviceModel.GetParameter<IMeasurementModeParameter>();
        _measurementModeParameter.ValueChanged += MeasurementModeParameter_ValueChanged;

        _mediaTemperatureChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(
            new ChartTitle("Media Temperature over Time"),
            new ChartAxisConfig("Temperature", _currentTemperatureUnit),
            CreateChartSettingSelector(ChartKeys.Temperature)));

        _temperatureUnitParameter = DeviceModel.GetParameter<ITemperatureUnitParameter>();
        _temperatureUnitParameter.ValueChanged += TemperatureUnitParameterOnValueChanged;

        // Binds the two charts' time controls in both directions, so time navigation stays in step
        // across the measurement and temperature charts.
        ChartUtils.BindFunctionOfTimeControlsReciprocal(
            _measurementValueChart as IHaveTimeControls,
            _mediaTemperatureChart as IHaveTimeControls);

        UpdateTemperatureChart();
    }

    private void MeasurementModeParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateMeasurementModeChart();
    }

    /// <summary>
    /// Picks the chart setup from the mode. In the Conductivity state the chart gets the
    /// conductivity Y range, mS/cm and the conductivity signal; any other state gets the
    /// concentration range, percent and the concentration signal. The title becomes the state title
    /// followed by " over Time". Graphs are cleared first, so after a mode switch only the current
    /// graph is left.
    /// </summary>
    private void UpdateMeasurementModeChart()
    {
        var isConductivity = _measurementModeParameter.IsStateActive(MeasurementModeParameter.States.Conductivity);
        var title = _measurementModeParameter.ActualStateTitle;
        var lowerLimit = isConductivity ? DeviceModel.YRangeMinConductivity : DeviceModel.YRangeMinConcentration;
        var upperLimit = isConductivity ? DeviceModel.YRangeMaxConductivity : DeviceModel.YRangeMaxConcentration;
        _measurementValueChart.SetAxisYRangeByCode(lowerLimit, upperLimit);
        _measurementValueChart.AxisYLabel = title;
        _measurementValueChart.AxisYUnit = isConductivity ? Unit.MilliSiemensPerCentimeter : Unit.Percentage;
        _measurementValueChart.Title = $"{title} over Time";
        _measurementValueChart.ClearGraphs();

        var dataSource = new NumericSignalOverTimeDataSource(
            isConductivity ? DeviceModel.GetSignal<IConductivitySignal>() : DeviceModel.GetSignal<IConcentrationSignal>(), 1);

        _measurementValueChart.AddGraph(title, dataSource,
        SignalColors.OverTimeValueColor);
    }

    private void TemperatureUnitParameterOnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateTemperatureChart();
    }

    private void UpdateTemperatureChart()
    {
        // The Unit is cast from the active state's Flag, so the temperature unit parameter's state
        // flags must line up with Unit values. Only Celsius selects the Celsius range; every other
        // unit gets the Fahrenheit range.
        _currentTemperatureUnit = (Unit)_temperatureUnitParameter.ActualDeviceState.Flag;
        var isCelsius = _currentTemperatureUnit == Unit.Celsius;
        double lowerLimit = isCelsius ? DeviceModel.YRangeMinCelsius : DeviceModel.YRangeMinFahrenheit,
            upperLimit = isCelsius ? DeviceModel.YRangeMaxCelsius : DeviceModel.YRangeMaxFahrenheit;

        // Only the axis unit and range change here; the temperature graph added earlier stays in
        // place.
        _mediaTemperatureChart.AxisYUnit = _currentTemperatureUnit;
        _mediaTemperatureChart.SetAxisYRangeByCode(lowerLimit, upperLimit);
    }
}
