/*
 * Builds the Output 1 document for a PF20x device. It always shows a binary chart of the output
 * state, plus either a temperature chart or a flow speed chart, chosen by the output 1 pin
 * function parameter. InitializeDeviceDocComponents reads the parameters and creates the charts;
 * the graph and slider steps then fill whichever charts exist. Activation rebuilds the charts if
 * the existing chart no longer matches the pin function, and it subscribes to pin function and
 * temperature unit changes, which deactivation removes. A null chart field marks a chart that does
 * not exist.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Output1.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Providing;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.PF20x.Docs.Bases;

/// <summary>
/// Subclasses supply only IsMonitoringDoc; all chart handling lives here.
/// </summary>
public abstract class Output1DocViewModelBase : DeviceDocBaseViewModel<IPF20xDeviceModel>
{
    #region Fields
    private readonly IChartAreaFactory _chartAreaFactory;
    /// <summary>
    /// Only UpdateActiveCharts takes this lock, so two rebuilds cannot interleave their dispose and
    /// create steps.
    /// </summary>
    private readonly object _chartInstancesLock = new();
    /// <summary>
    /// The chart fields are null until their Initialize method runs and again after
    /// DisposeDeviceDocComponents; the IsActive properties read them.
    /// </summary>
    private IBinaryLineOverTimeChartAreaViewModel? _binaryOutputChart;
    private ILineOverTimeChartAreaViewModel? _flowSpeedChart;
    /// <summary>
    /// Both parameter fields are set by InitializeEssentialParameters and kept across rebuilds; the
    /// members that use the null-forgiving operator assume it has run.
    /// </summary>
    private IOutput1PinFunctionParameter? _output1PinFunctionParameter;
    private ILineOverTimeChartAreaViewModel? _temperatureChart;
    private ITemperatureUnitPropertyProvidingParameter? _temperatureUnitPropertyProvidingParameter;
    #endregion Fields
    
    #region Constructor
    protected Output1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory) :
        base(deviceModelManager)
    {
        DisplayName = DocTitles.Output1;
        _chartAreaFactory = chartAreaFactory;
    }
    #endregion Constructor
    
    #region Properties
    /// <summary>
    /// When true, the set-point range sliders are created read-only.
    /// </summary>
    protected abstract bool IsMonitoringDoc { get; }

    /// <summary>
    /// These query the pin function parameter, so they are only valid once
    /// InitializeDeviceDocComponents has loaded it.
    /// </summary>
    private bool TemperatureChartShouldBeActive => _output1PinFunctionParameter!.IsSwitchingTemperatureActive();
    private bool FlowSpeedChartShouldBeActive => _output1PinFunctionParameter!.IsSwitchingFlowActive();

    /// <summary>
    /// Active here means the chart exists, not that the pin function selects it.
    /// </summary>
    private bool TemperatureChartIsActive => _temperatureChart != null;
    private bool FlowSpeedChartIsActive => _flowSpeedChart != null;
    #endregion Properties

    #region Auxiliary Methods
    
    #region Overriden events
    /// <summary>
    /// While deactivated, no handlers are subscribed, so the pin function or unit may have changed
    /// unseen. This method either rebuilds the charts or refreshes the temperature axis to catch
    /// up.
    /// </summary>
    protected override void ActivateContent()
    {
        // Example: the pin function now switches on flow but a temperature chart exists, so the
        // temperature clause of ChartIsNotActiveButInitialized is true and every chart is rebuilt.
        if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
        {
            UpdateActiveCharts();
        }
        else
        {
            UpdateUnitOnTemperatureChart();
            UpdateRangeOnTemperatureChart();
        }
        
        // Removing each handler before adding it keeps exactly one subscription when
        // ActivateContent runs again; removing a handler that is not subscribed does nothing.
        _output1PinFunctionParameter!.ValueChanged -= Output1PinFunctionParameter_ValueChanged;
        _output1PinFunctionParameter!.ValueChanged += Output1PinFunctionParameter_ValueChanged;
        
        _temperatureUnitPropertyProvidingParameter!.ValueChanged -= TemperatureUnitPropertyProvidingParameter_ValueChanged;
        _temperatureUnitPropertyProvidingParameter!.ValueChanged += TemperatureUnitPropertyProvidingParameter_ValueChanged;

        // The base activation runs only after the charts match the current pin function.
        base.ActivateContent();
    }

    protected override void DeactivateContent()
    {
        // The null checks let deactivation run even if the parameters were never loaded.
        base.DeactivateContent();

        if (_output1PinFunctionParameter != null)
        {
            _output1PinFunctionParameter.ValueChanged -= Output1PinFunctionParameter_ValueChanged;
        }
        
        if (_temperatureUnitPropertyProvidingParameter != null)
        {
            _temperatureUnitPropertyProvidingParameter.ValueChanged -=
                TemperatureUnitPropertyProvidingParameter_ValueChanged;
        }
    }
    
    /// <summary>
    /// Temperature takes precedence: if both switching modes report active, only the temperature
    /// chart is created. If neither does, only the binary chart exists.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeEssentialParameters();
        InitializeBinaryOutputChart();

        if (TemperatureChartShouldBeActive)
        {
            InitializeTemperatureChart();
        }
        else if (FlowSpeedChartShouldBeActive)
        {
            InitializeFlowSpeedChart();
        }
    }

    /// <summary>
    /// At most one of the temperature and flow charts exists, so the else branch never skips a
    /// chart that exists.
    /// </summary>
    protected override void AddValueOverTimeGraphsToCharts()
    {
        AddValueOverTimeGraphToBinaryOutputChart();

        if (TemperatureChartIsActive)
        {
            AddValueOverTimeGraphToTemperatureChart();
        }
        else if (FlowSpeedChartIsActive)
        {
            AddValueOverTimeGraphToFlowSpeedChart();
        }
    }

    /// <summary>
    /// The binary output chart gets no sliders; only the numeric chart shows the two set points.
    /// </summary>
    protected override void AddChartSlidersToCharts()
    {
        if (TemperatureChartIsActive)
        {
            AddChartSlidersToTemperatureChart();
        }
        else if (FlowSpeedChartIsActive)
        {
            AddChartSlidersToFlowSpeedChart();
        }
    }
    
    /// <summary>
    /// Only the chart fields are cleared. The parameter fields stay, so DeactivateContent can still
    /// unsubscribe after a dispose.
    /// </summary>
    protected override void DisposeDeviceDocComponents()
    {
        base.DisposeDeviceDocComponents();

        _temperatureChart = null;
        _binaryOutputChart = null;
        _flowSpeedChart = null;
    }
    #endregion Overriden events

    #region Event Handlers
    private void UpdateUnitOnTemperatureChart()
    {
        if (_temperatureChart == null)
        {
            return;
        }
        
        // If the unit parameter was not loaded, the axis falls back to Celsius.
        _temperatureChart.AxisYUnit =
            _temperatureUnitPropertyProvidingParameter?.Unit ?? Ralrarex.Common.Utils.Unit.Celsius;
    }
    
    private void UpdateRangeOnTemperatureChart()
    {
        if (_temperatureChart == null)
        {
            return;
        }

        // The axis range follows the parameter's limiter. This overrides the fixed -25 to 150
        // range passed when the chart was created.
        var minTemperature = _temperatureUnitPropertyProvidingParameter!.Limiter.Min;
        var maxTemperature = _temperatureUnitPropertyProvidingParameter!.Limiter.Max;
        
        _temperatureChart.SetAxisYRangeByCode(minTemperature, maxTemperature);
    }

    /// <summary>
    /// After a unit change, the temperature graph is rebuilt so that its data source is created
    /// again and refreshing restarts.
    /// </summary>
    private void ReInitializeValueOverTimeGraphOnTemperatureChart()
    {
        if (_temperatureChart == null)
        {
            return;
        }

        _temperatureChart.ClearGraphs();
        AddValueOverTimeGraphToTemperatureChart();
        _temperatureChart.StartRefreshTrigger();
    }

    /// <summary>
    /// Order matters: the unit and range are set before the graph is re-added.
    /// </summary>
    private void TemperatureUnitPropertyProvidingParameter_ValueChanged(object? sender,
        ValueChangedEventArgs<object> e)
    {
        UpdateUnitOnTemperatureChart();
        UpdateRangeOnTemperatureChart();
        
        ReInitializeValueOverTimeGraphOnTemperatureChart();
    }
    
    /// <summary>
    /// This calls the base ActivateContent, not the override, so the subscriptions already in place
    /// are not touched and the mismatch check is not run again after the rebuild.
    /// </summary>
    private void Output1PinFunctionParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        UpdateActiveCharts();
        
        base.ActivateContent();
    }
    #endregion Event Handlers

    #region Chart Functions
    /// <summary>
    /// True when the pin function selects a chart that does not exist yet, for example switching
    /// flow with no flow chart.
    /// </summary>
    private bool ChartIsActiveButNotInitialized() =>
        (TemperatureChartShouldBeActive && !TemperatureChartIsActive) ||
        (FlowSpeedChartShouldBeActive && !FlowSpeedChartIsActive);

    /// <summary>
    /// True when a chart exists that the pin function no longer selects.
    /// </summary>
    private bool ChartIsNotActiveButInitialized() =>
        (!TemperatureChartShouldBeActive && TemperatureChartIsActive) ||
        (!FlowSpeedChartShouldBeActive && FlowSpeedChartIsActive);
    
    private void InitializeEssentialParameters()
    {
        _output1PinFunctionParameter = DeviceModel.GetParameter<IOutput1PinFunctionParameter>();
        _temperatureUnitPropertyProvidingParameter = DeviceModel.GetParameter<ITemperatureUnitPropertyProvidingParameter>();
    }
    
    /// <summary>
    /// The steps must run in this order: dispose clears the old charts, initialization reloads the
    /// parameters and creates the new ones, and the graphs and sliders can only be attached to
    /// charts that exist.
    /// </summary>
    private void UpdateActiveCharts()
    {
        lock (_chartInstancesLock)
        {
            DisposeDeviceDocComponents();
            InitializeDeviceDocComponents();
            AddValueOverTimeGraphsToCharts();
            AddStateOverTimeGraphsToCharts();
            AddChartSlidersToCharts();
        }
    }

    private void InitializeBinaryOutputChart()
    {
        var chartTitle = new ChartTitle("Output 1 State over Time");
        // The setting key ties the saved chart settings to this chart.
        var chartSettingSelector = CreateChartSettingSelector(ChartKeys.BinaryOutput1);

        _binaryOutputChart = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(
            chartTitle, chartSettingSelector));
    }
    
    private void InitializeFlowSpeedChart()
    {
        // The flow axis stays fixed at 0 to 4 Hz; unlike the temperature axis, nothing updates it
        // later.
        var axisConfig = new ChartAxisConfig("Flow speed", Ralrarex.Common.Utils.Unit.Hertz, min: 0,
            max: 4);
        var chartTitle = new ChartTitle("Flow Speed over Time");
        var chartSettingSelector = CreateChartSettingSelector(ChartKeys.FlowSpeed);

        _flowSpeedChart =
            AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, axisConfig,
                chartSettingSelector));
    }

    private void InitializeTemperatureChart()
    {
        var axisConfig = new ChartAxisConfig("Temperature", Ralrarex.Common.Utils.Unit.Celsius, min: -25,
            max: 150);
        var chartTitle = new ChartTitle("Temperature over Time");
        var chartSettingSelector = CreateChartSettingSelector(ChartKeys.Temperature);

        _temperatureChart =
            AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, axisConfig,
                chartSettingSelector));
        // The unit and range are applied at once so a new chart never shows the placeholder axis.
        UpdateUnitOnTemperatureChart();
        UpdateRangeOnTemperatureChart();
    }
    
    private void AddValueOverTimeGraphToBinaryOutputChart()
    {
        // The binary chart plots the output 1 state signal.
        var stateSignal = DeviceModel.GetSignal<IOutput1Signal>();
        var overTimeDataSource = new BinaryOverTimeSignalDataSource(stateSignal, false);
        
        _binaryOutputChart!.SetGraph("Output 1", overTimeDataSource, SignalColors.AlertColor);
    }

    private void AddValueOverTimeGraphToTemperatureChart()
    {
        var temperatureSignal = DeviceModel.GetSignal<ITemperatureSignal>();
        var overTimeDataSource = new NumericSignalOverTimeDataSource(temperatureSignal);
        
        _temperatureChart!.AddGraph("Temperature", overTimeDataSource, SignalColors.OverTimeValueColor);
    }
    
    private void AddValueOverTimeGraphToFlowSpeedChart()
    {
        var flowSpeedSignal = DeviceModel.GetSignal<IFlowSpeedSignal>();
        var overTimeDataSource = new NumericSignalOverTimeDataSource(flowSpeedSignal);
        
        _flowSpeedChart!.AddGraph("Flow speed", overTimeDataSource, SignalColors.OverTimeValueColor);
    }

    private void AddChartSlidersToTemperatureChart()
    {
        // Set point 1 drives the lower slider and set point 2 the upper slider. Moving a slider in
        // an editable document acts on these parameters.
        var lowerSliderParameter = DeviceModel.GetParameter<IOutput1TemperatureSetPoint1Parameter>();
        var upperSliderParameter = DeviceModel.GetParameter<IOutput1TemperatureSetPoint2Parameter>();

        var rangeSliderConfig = new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            KeepSliderInChartRange = true,
            ParameterLowerSlider = lowerSliderParameter,
            ParameterUpperSlider = upperSliderParameter,
            IsLimitationByOtherSliderEnabled = false,
            IsReadOnly = IsMonitoringDoc
        };
            
        _temperatureChart!.AddRangeSlider(rangeSliderConfig);
    }
    
    private void AddChartSlidersToFlowSpeedChart()
    {
        // This mirrors the temperature sliders, using the flow set-point parameters.
        var lowerSliderParameter = DeviceModel.GetParameter<IOutput1FlowSetPoint1Parameter>();
        var upperSliderParameter = DeviceModel.GetParameter<IOutput1FlowSetPoint2Parameter>();
        
        var rangeSliderConfig = new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            KeepSliderInChartRange = true,
            ParameterLowerSlider = lowerSliderParameter,
            ParameterUpperSlider = upperSliderParameter,
            IsLimitationByOtherSliderEnabled = false,
            IsReadOnly = IsMonitoringDoc
        };
                
        _flowSpeedChart!.AddRangeSlider(rangeSliderConfig);
    }
    #endregion Chart Functions
    
    #endregion Auxiliary Methods
}
