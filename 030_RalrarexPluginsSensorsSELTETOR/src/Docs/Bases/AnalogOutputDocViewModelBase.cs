/*
 * Shows an analog output's configuration and the process value that feeds it, as two charts in one
 * device document. The configuration chart draws the output line set by the process-value and
 * signal-value parameters, cut at the valid-voltage parameters, with sliders bound to those
 * parameters and to the alarm parameter. The signal chart plots whichever process value the analog
 * output source parameter selects over time, and it is tagged with that chart key. Activation
 * compares that selection with the tag and rebuilds both charts under a lock when they differ. It
 * then refreshes labels, axis ranges and units and subscribes to range, source and unit changes,
 * which deactivation undoes.
 */
using Autofac;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.SELTETOR.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.SELTETOR.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Visuals.ChartArea.Types;

#nullable enable

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Bases;

public abstract class AnalogOutputDocViewModelBase : DeviceDocBaseViewModel<IDABDeviceModel>, IDependOnItemAndModel
{
    /// <summary>
    /// Creates both the stationary configuration chart and the line-over-time signal chart.
    /// </summary>
    private readonly IChartAreaFactory _chartAreaFactory;
    /// <summary>
    /// Private lock object, so it serializes rebuilds of this instance's charts only; rebuilds can
    /// come from activation or from the source parameter's change event.
    /// </summary>
    private readonly object _chartInstancesLock = new object();

    /// <summary>
    /// These fields hold null until initialization fills them, so the update methods below check
    /// them for null before use.
    /// </summary>
    private IStationaryChartAreaViewModel _analogOutputConfigChart = null!;
    private IAnalogOutputSourceParameter _analogOutputSourceParameter = null!;
    private IMdcSourceParameter _mdcSourceParameter = null!;
    /// <summary>
    /// Kept so that unit changes can reach the process value slider after it has been added.
    /// </summary>
    private IChartRangeSlider _minMaxProcessValueRangeSlider = null!;
    private ICsProcessValueUnitParameter _processValueUnitParameter = null!;
    private ILineOverTimeChartAreaViewModel _signalSourceChart = null!;
    /// <summary>
    /// Decides which tabbed document type this view model belongs to and whether every slider is
    /// read-only.
    /// </summary>
    protected bool IsMonitoringDoc;

    protected AnalogOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory)
        : base(deviceModelManager)
    {
        _chartAreaFactory = chartAreaFactory;
    }

    /// <summary>
    /// These properties read which process value the analog output source parameter selects right
    /// now.
    /// </summary>
    private bool ProcessValueChartShouldBeActive => _analogOutputSourceParameter.IsProcessValueActive();
    private bool MinProcessValueChartShouldBeActive => _analogOutputSourceParameter.IsMinProcessValueActive();
    private bool MaxProcessValueChartShouldBeActive => _analogOutputSourceParameter.IsMaxProcessValueActive();
    private bool PeakPeakProcessValueChartShouldBeActive => _analogOutputSourceParameter.IsPeakPeakProcessValueActive();
    private bool SampleAndHoldProcessValueChartShouldBeActive => _analogOutputSourceParameter.IsSampleAndHoldProcessValueActive();
    private bool SampleAndHoldDeltaProcessValueChartShouldBeActive => _analogOutputSourceParameter.IsSampleAndHoldDeltaProcessValueActive();
    /// <summary>
    /// An inactive source parameter stops initialization before any chart is built.
    /// </summary>
    private bool AnalogOutputSignalIsSetToAlarm => _analogOutputSourceParameter.IsInactive();
    /// <summary>
    /// These properties compare the current signal chart's Tag with a key and give false when no
    /// chart exists. Example: the chart is tagged ProcessValue and the source switches to
    /// MinProcessValue, so MinProcessValueChartIsActive is false while
    /// MinProcessValueChartShouldBeActive is true.
    /// </summary>
    private bool ProcessValueChartIsActive => _signalSourceChart?.Tag!.Equals(ChartKeys.ProcessValue) ?? false;
    private bool MinProcessValueChartIsActive => _signalSourceChart?.Tag!.Equals(ChartKeys.MinProcessValue) ?? false;
    private bool MaxProcessValueChartIsActive => _signalSourceChart?.Tag!.Equals(ChartKeys.MaxProcessValue) ?? false;
    private bool PeakPeakProcessValueChartIsActive => _signalSourceChart?.Tag!.Equals(ChartKeys.PeakPeakProcessValue) ?? false;
    private bool SampleAndHoldProcessValueChartIsActive => _signalSourceChart?.Tag!.Equals(ChartKeys.SampleAndHoldProcessValue) ?? false;
    private bool SampleAndHoldDeltaProcessValueChartIsActive => _signalSourceChart?.Tag!.Equals(ChartKeys.SampleAndHoldDeltaProcessValue) ?? false;

    /// <summary>
    /// Returns true only for an IO-Link sensor item model, an item of the tabbed document type
    /// matching IsMonitoringDoc, and a device model carrying a current or a voltage analog output
    /// addition.
    /// </summary>
    public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel)
    {
        if (itemModel is IIoLinkSensor ioLinkSensor)
        {
            if (IsMonitoringDoc
                ? item is MonitoringTabbedDocViewModel
                : item is ParametrizationTabbedDocViewModel)
            {
                var deviceModel = GetDeviceModelFor(ioLinkSensor);

                // The "== true" comparisons turn a null device model into false rather than null.
                return deviceModel?.HasAddition<CurrentAnalogOutputAddition>() == true
                       || deviceModel?.HasAddition<VoltageAnalogOutputAddition>() == true;
            }
        }

        return false;
    }

    /// <summary>
    /// Requires that initialization has already set _analogOutputSourceParameter, because the
    /// ShouldBeActive properties dereference it without a null check.
    /// </summary>
    protected override void ActivateContent()
    {
        // Example: the source moved from PeakPeakProcessValue to ProcessValue while the document
        // was inactive. The chart tag no longer matches, so the charts are rebuilt before the
        // refreshes below run.
        if (ChartIsActiveButNotInitialized() || ChartIsNotActiveButInitialized())
        {
            UpdateActiveCharts();
        }

        UpdateLabelsOnCharts();
        UpdateAxisRangesOnCharts();
        UpdateUnitOnCharts();

        // Removing each handler before adding it keeps a single subscription when activation
        // repeats, which happens whenever the source parameter changes.
        DeviceModel.EvaluableMeasuringRangeChanged -= DeviceModel_EvaluableMeasuringRangeChanged;
        DeviceModel.EvaluableMeasuringRangeChanged += DeviceModel_EvaluableMeasuringRangeChanged;
        _analogOutputSourceParameter.ValueChanged -= AnalogOutputSourceParameter_ValueChanged;
        _analogOutputSourceParameter.ValueChanged += AnalogOutputSourceParameter_ValueChanged;
        _processValueUnitParameter.ValueChanged -= ProcessValueUnitParameter_ValueChanged;
        _processValueUnitParameter.ValueChanged += ProcessValueUnitParameter_ValueChanged;

        base.ActivateContent();
    }

    protected override void DeactivateContent()
    {
        // Each detach is null-checked because deactivation can run before initialization has
        // filled the fields.
        base.DeactivateContent();

        if (DeviceModel != null)
        {
            DeviceModel.EvaluableMeasuringRangeChanged -= DeviceModel_EvaluableMeasuringRangeChanged;
        }

        if (_analogOutputSourceParameter != null)
        {
            _analogOutputSourceParameter.ValueChanged -= AnalogOutputSourceParameter_ValueChanged;
        }

        if (_processValueUnitParameter != null)
        {
            _processValueUnitParameter.ValueChanged -= ProcessValueUnitParameter_ValueChanged;
        }
    }

    /// <summary>
    /// The essential parameters must be read first, because the ShouldBeActive properties and the
    /// refresh methods depend on them.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        InitializeEssentialParameters();

        // With the output set to alarm, both chart fields stay null, so the slider, graph, unit
        // and range methods skip their work.
        if (AnalogOutputSignalIsSetToAlarm)
        {
            return;
        }

        InitializeAnalogOutputConfigChart();

        // The branches are checked in a fixed order and the first selected source wins. When none
        // matches, only the configuration chart exists.
        if (ProcessValueChartShouldBeActive)
        {
            InitializeSignalSourceChartWith(ChartKeys.ProcessValue);
        }
        else if (MinProcessValueChartShouldBeActive)
        {
            InitializeSignalSourceChartWith(ChartKeys.MinProcessValue);
        }
        else if (MaxProcessValueChartShouldBeActive)
        {
            InitializeSignalSourceChartWith(ChartKeys.MaxProcessValue);
        }
        else if (PeakPeakProcessValueChartShouldBeActive)
        {
            InitializeSignalSourceChartWith(ChartKeys.PeakPeakProcessValue);
        }
        else if (SampleAndHoldProcessValueChartShouldBeActive)
        {
            InitializeSignalSourceChartWith(ChartKeys.SampleAndHoldProcessValue);
        }
        else if (SampleAndHoldDeltaProcessValueChartShouldBeActive)
        {
            InitializeSignalSourceChartWith(ChartKeys.SampleAndHoldDeltaProcessValue);
        }
     }    

    protected override void DisposeDeviceDocComponents()
    {
        // Clearing the fields makes the IsActive properties report false and the null-guarded
        // updaters skip until the next initialization.
        base.DisposeDeviceDocComponents();
        _analogOutputConfigChart = null!;
        _signalSourceChart = null!;
    }

    protected override void AddChartSlidersToCharts()
    {
        // The configuration chart's sliders are added before the base class adds its own.
        SetChartSliderToAnalogOutputChart();

        base.AddChartSlidersToCharts();
    }

    /// <summary>
    /// Picks the numeric parameter that matches the signal chart's Tag, checking keys in the same
    /// order as initialization, and pairs it with the matching MDC source state.
    /// </summary>
    protected override void AddValueOverTimeGraphsToCharts()
    {
        if (ProcessValueChartIsActive)
        {
            SetLineGraphToSignalSourceChart(DeviceModel?.GetParameter<IProcessValueParameter>()!, MdcSourceParameter.States.ProcessValue);
        }
        else if (MinProcessValueChartIsActive)
        {
            SetLineGraphToSignalSourceChart(DeviceModel?.GetParameter<IMinMeasuredProcessValueParameter>()!, MdcSourceParameter.States.MinProcessValue);
        }
        else if (MaxProcessValueChartIsActive)
        {
            SetLineGraphToSignalSourceChart(DeviceModel?.GetParameter<IMaxMeasuredProcessValueParameter>()!, MdcSourceParameter.States.MaxProcessValue);
        }
        else if (PeakPeakProcessValueChartIsActive)
        {
            SetLineGraphToSignalSourceChart(DeviceModel?.GetParameter<IPeakPeakProcessValueParameter>()!, MdcSourceParameter.States.PeakPeakProcessValue);
        }
        else if (SampleAndHoldProcessValueChartIsActive)
        {
            SetLineGraphToSignalSourceChart(DeviceModel?.GetParameter<ISampleAndHoldProcessValueParameter>()!, MdcSourceParameter.States.SampleAndHoldProcessValue);
        }
        else if (SampleAndHoldDeltaProcessValueChartIsActive)
        {
            SetLineGraphToSignalSourceChart(DeviceModel?.GetParameter<ISampleAndHoldDeltaProcessValueParameter>()!, MdcSourceParameter.States.SampleAndHoldDeltaProcessValue);
        }
    }

    protected override void AddStateOverTimeGraphsToCharts()
    {
        // No signal chart exists when the output is set to alarm or no source matched.
        if (_signalSourceChart == null)
        {
            return;
        }

        // Clearing first keeps repeated rebuilds from stacking duplicate quality graphs.
        _signalSourceChart.ClearStateGraphs();

        var qualityBitStateSignal = DeviceModel!.GetSignal<QualityBitStateSignal>();
        // The quality bit signal's value 0 is drawn as Ok and value 1 as Critical signal.
        var stateOverTimeGraphStates = new List<StateOverTimeGraphState>
        {
            new("Ok", SignalColors.OkColor, 0),
            new("Critical signal", SignalColors.AlertColor, 1),
        };
        var qualityDataSource = new BinaryOverTimeSignalDataSource(qualityBitStateSignal);

        _signalSourceChart.AddStateGraph("Quality", qualityDataSource, stateOverTimeGraphStates);
    }

    /// <summary>
    /// Clears the signal chart's line graphs and adds one graph whose name comes from the state's
    /// description.
    /// </summary>
    private void SetLineGraphToSignalSourceChart(INumericParameter sourceSignalParameter, Enum sourceSignalState)
    {
        if (_signalSourceChart == null)
        {
            return;
        }

        _signalSourceChart.ClearGraphs();

        var dataSource = new NumericMdcDependentOverTimeDataSource(_mdcSourceParameter);
        // Every assigned MDC state flag except the selected one is collected here.
        var excludedMdcSourceStates = _mdcSourceParameter.GetAssignedStateFlagsExcept(sourceSignalState);
        var measurementValueSignal = DeviceModel!.GetSignal<IMeasurementValueSignal>();

        // The live measurement signal is registered under the selected state, and the parameter is
        // registered with the other assigned states given as excluded states.
        dataSource.AddMdcDependentDataSourceSignal(measurementValueSignal, sourceSignalState);
        dataSource.AddMdcDependentDataSourceParameter(sourceSignalParameter, excludedMdcSourceStates);

        _signalSourceChart.AddGraph(sourceSignalState.GetDescription(), dataSource, SignalColors.OverTimeValueColor);
    }

    private void InitializeEssentialParameters()
    {
        _analogOutputSourceParameter = DeviceModel!.GetParameter<IAnalogOutputSourceParameter>();
        _processValueUnitParameter = DeviceModel!.GetParameter<ICsProcessValueUnitParameter>();
        _mdcSourceParameter = DeviceModel!.GetParameter<IMdcSourceParameter>();
    }

    /// <summary>
    /// True when a source is selected but the signal chart is missing or tagged with another key. A
    /// missing chart counts too, because its IsActive checks all give false.
    /// </summary>
    private bool ChartIsActiveButNotInitialized()
    {
        if (ProcessValueChartShouldBeActive && !ProcessValueChartIsActive)
        {
            return true;
        }

        if (MinProcessValueChartShouldBeActive && !MinProcessValueChartIsActive)
        {
            return true;
        }

        if (MaxProcessValueChartShouldBeActive && !MaxProcessValueChartIsActive)
        {
            return true;
        }

        if (PeakPeakProcessValueChartShouldBeActive && !PeakPeakProcessValueChartIsActive)
        {
            return true;
        }

        if (SampleAndHoldProcessValueChartShouldBeActive && !SampleAndHoldProcessValueChartIsActive)
        {
            return true;
        }

        if (SampleAndHoldDeltaProcessValueChartShouldBeActive && !SampleAndHoldDeltaProcessValueChartIsActive)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// True when the signal chart carries the key of a source that is no longer selected. This
    /// covers a switch to alarm, after which the rebuild leaves no signal chart.
    /// </summary>
    private bool ChartIsNotActiveButInitialized()
    {
        if (!ProcessValueChartShouldBeActive && ProcessValueChartIsActive)
        {
            return true;
        }

        if (!MinProcessValueChartShouldBeActive && MinProcessValueChartIsActive)
        {
            return true;
        }

        if (!MaxProcessValueChartShouldBeActive && MaxProcessValueChartIsActive)
        {
            return true;
        }

        if (!PeakPeakProcessValueChartShouldBeActive && PeakPeakProcessValueChartIsActive)
        {
            return true;
        }

        if (!SampleAndHoldProcessValueChartShouldBeActive && SampleAndHoldProcessValueChartIsActive)
        {
            return true;
        }

        if (!SampleAndHoldDeltaProcessValueChartShouldBeActive && SampleAndHoldDeltaProcessValueChartIsActive)
        {
            return true;
        }

        return false;
    }

    private void InitializeSignalSourceChartWith(ChartKeys chartKey)
    {
        // The y-axis starts with Unit.Custom; UpdateUnitOnCharts later assigns the process value
        // unit.
        var chartYAxisConfig = new ChartAxisConfig(chartKey.GetDescription(), Unit.Custom);
        var chartTitle = new ChartTitle(chartKey.GetTitle() + " over Time as Input of Analog Output");

        _signalSourceChart = AddDeviceDocComponent(_chartAreaFactory.CreateLineOverTimeChartAreaViewModel(chartTitle, chartYAxisConfig, CreateChartSettingSelector(chartKey)));
        // The tag is what the IsActive properties and AddValueOverTimeGraphsToCharts read to
        // recognize which source this chart shows.
        _signalSourceChart.Tag = chartKey;
        // Applies the device's measurement range to the new chart right away, before any
        // range-change event arrives.
        UpdateAxisRangesOnCharts();
    }

    private void UpdateActiveCharts()
    {
        // The steps run in a fixed order: dispose, initialize, then value graphs, state graphs and
        // sliders. The graph steps need the fresh charts and tags set during initialization.
        lock (_chartInstancesLock)
        {
            DisposeDeviceDocComponents();
            InitializeDeviceDocComponents();

            AddValueOverTimeGraphsToCharts();
            AddStateOverTimeGraphsToCharts();
            AddChartSlidersToCharts();
        }
    }

    /// <summary>
    /// The line is defined by two points, (process value 1, signal value 1) and (process value 2,
    /// signal value 2), and the data source also receives the two valid-voltage parameters as
    /// cut-off start and stop.
    /// </summary>
    private void InitializeAnalogOutputConfigChart()
    {
        var analogOutputMinProcessValueParameter = DeviceModel!.GetParameter<IAnalogOutputMinProcessValueParameter>();
        var analogOutputMaxProcessValueParameter = DeviceModel!.GetParameter<IAnalogOutputMaxProcessValueParameter>();
        var analogOutputMinValueFloatParameter = DeviceModel!.GetParameter<IAnalogOutputMinValueFloatParameter>();
        var analogOutputMaxValueFloatParameter = DeviceModel!.GetParameter<IAnalogOutputMaxValueFloatParameter>();
        var analogOutputMinValidVoltageParameter = DeviceModel!.GetParameter<IAnalogOutputMinValidVoltageParameter>();
        var analogOutputMaxValidVoltageParameter = DeviceModel!.GetParameter<IAnalogOutputMaxValidVoltageParameter>();
        var parameterSet = new GradientAndCutOffParameterSet();
        parameterSet.GradientParameter1OnX = analogOutputMinProcessValueParameter;
        parameterSet.GradientParameter2OnX = analogOutputMaxProcessValueParameter;
        parameterSet.GradientParameter1OnY = analogOutputMinValueFloatParameter;
        parameterSet.GradientParameter2OnY = analogOutputMaxValueFloatParameter;
        parameterSet.CuttingParameterStart = analogOutputMinValidVoltageParameter;
        parameterSet.CuttingParameterStop = analogOutputMaxValidVoltageParameter;

        // The current addition selects the current title; any other case, such as the voltage
        // addition, gets the voltage title.
        var chartAxisYTitle = DeviceModel!.HasAddition<CurrentAnalogOutputAddition>()
            ? "Output current"
            : "Output voltage";
        var dataSource = new GradientAndCutOffStationaryDataSource(parameterSet);

        var measurementRange = DeviceModel!.GetActualEvaluableMeasurementRange();
        // Despite the variable names, these bounds set the x-axis, because process values run
        // along x.
        var yRangeMin = measurementRange.minimumMeasuringRange;
        var yRangeMax = measurementRange.maximumMeasuringRange;
        var chartXAxisConfig = new ChartAxisConfig(string.Empty, Unit.None, yRangeMin, yRangeMax);
        // The y-axis spans the unit and limiter range of the signal value 1 parameter.
        var chartYAxisConfig = new ChartAxisConfig(chartAxisYTitle, analogOutputMinValueFloatParameter.Unit, analogOutputMinValueFloatParameter.Limiter.Min, analogOutputMinValueFloatParameter.Limiter.Max);
        var chartTitle = new ChartTitle("Analog Output Configuration");

        // Fixes the x-axis at nine equidistant ticks.
        chartXAxisConfig.ManualAxisTickConfig = new EquidistantAxisTickConfig(9);

        _analogOutputConfigChart = AddDeviceDocComponent(_chartAreaFactory.CreateStationaryChartAreaViewModel(chartTitle, chartXAxisConfig, chartYAxisConfig, CreateChartSettingSelector(ChartKeys.AnalogOutputConfig)));
        _analogOutputConfigChart.AddLineGraph(string.Empty, dataSource, SignalColors.StationaryValueColor);
        _analogOutputConfigChart.IsToolbarVisible = false;
    }

    private void SetChartSliderToAnalogOutputChart()
    {
        // The configuration chart is null while the output is set to alarm, and then no sliders
        // are added.
        if (_analogOutputConfigChart == null)
        {
            return;
        }

        var processValue1Parameter = DeviceModel!.GetParameter<IAnalogOutputMinProcessValueParameter>();
        var processValue2Parameter = DeviceModel!.GetParameter<IAnalogOutputMaxProcessValueParameter>();

        // Process values lie on the x-axis, so their sliders are vertical lines. The signal and
        // voltage sliders mark y-values and are therefore horizontal.
        _minMaxProcessValueRangeSlider = this._analogOutputConfigChart.AddRangeSlider(
            new ChartRangeSliderConfig
                {
                    Orientation = SliderOrientation.Vertical,
                    KeepSliderInChartRange = true,
                    ParameterLowerSlider = processValue1Parameter,
                    TitleLowerSlider = "Process value 1",
                    ParameterUpperSlider = processValue2Parameter,
                    TitleUpperSlider = "Process value 2",
                    IsReadOnly = IsMonitoringDoc,
                    IsLimitationByOtherSliderEnabled = false
                },
            true
        );

        var signalValue1Parameter = DeviceModel!.GetParameter<IAnalogOutputMinValueFloatParameter>();
        var signalValue2Parameter = DeviceModel!.GetParameter<IAnalogOutputMaxValueFloatParameter>();

        _analogOutputConfigChart.AddRangeSlider(
            new ChartRangeSliderConfig
                {
                    Orientation = SliderOrientation.Horizontal,
                    KeepSliderInChartRange = true,
                    ParameterLowerSlider = signalValue1Parameter,
                    TitleLowerSlider = "Analog signal 1",
                    ParameterUpperSlider = signalValue2Parameter,
                    TitleUpperSlider = "Analog signal 2",
                    IsReadOnly = IsMonitoringDoc,
                    IsLimitationByOtherSliderEnabled = false,
                },
            true
        );

        var voltage1Parameter = DeviceModel!.GetParameter<IAnalogOutputMinValidVoltageParameter>();
        var voltage2Parameter = DeviceModel!.GetParameter<IAnalogOutputMaxValidVoltageParameter>();

        // The valid-voltage pair uses the secondary slider colour and has no titles set.
        _analogOutputConfigChart.AddRangeSlider(
            new ChartRangeSliderConfig
                {
                    Orientation = SliderOrientation.Horizontal,
                    Color = SignalColors.SliderSecondaryColor,
                    KeepSliderInChartRange = true,
                    ParameterLowerSlider = voltage1Parameter,
                    ParameterUpperSlider = voltage2Parameter,
                    IsReadOnly = IsMonitoringDoc,
                    IsLimitationByOtherSliderEnabled = false,
                    LowerSliderTitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Left,
                    UpperSliderTitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Left,
                },
            true
        );

        var alarmParameter = DeviceModel!.GetParameter<IAnalogOutputAlarmVoltageParameter>();

        // The alarm value is a single slider, drawn in the alert colour.
        _analogOutputConfigChart.AddSlider(
            new ChartSliderConfig
                {
                    Orientation = SliderOrientation.Horizontal,
                    Color = SignalColors.AlertColor,
                    KeepSliderInChartRange = true,
                    Parameter = alarmParameter,
                    Title = "Alarm",
                    IsReadOnly = IsMonitoringDoc,
                    TitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Left
                }
        );

        // The height is set only when the chart has this concrete type; otherwise it keeps its
        // default.
        if (_analogOutputConfigChart is StationaryChartAreaViewModel analogOutputConfig)
        {
            analogOutputConfig.ChartHeight = 450;
        }
    }

    /// <summary>
    /// Rebuilds unconditionally and then calls ActivateContent, whose mismatch check then finds the
    /// freshly tagged chart and whose refresh steps run a second time.
    /// </summary>
    private void AnalogOutputSourceParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateActiveCharts();
        UpdateLabelsOnCharts();
        UpdateAxisRangesOnCharts();
        UpdateUnitOnCharts();
        ActivateContent();
    }

    private void ProcessValueUnitParameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
    {
        UpdateUnitOnCharts();
    }

    /// <summary>
    /// The process value unit is applied to the configuration chart's x-axis, the signal chart's
    /// y-axis and the process value slider.
    /// </summary>
    private void UpdateUnitOnCharts()
    {
        // Unit.None is used until the unit parameter has been read.
        var adjustedProcessValueUnit = _processValueUnitParameter?.ActualUnit ?? Unit.None;

        if (_analogOutputConfigChart != null)
        {
            _analogOutputConfigChart.AxisXUnit = adjustedProcessValueUnit;
        }

        if (_signalSourceChart != null)
        {
            _signalSourceChart.AxisYUnit = adjustedProcessValueUnit;
        }

        if (_minMaxProcessValueRangeSlider != null)
        {
            _minMaxProcessValueRangeSlider.Unit = adjustedProcessValueUnit;
        }
    }

    private void DeviceModel_EvaluableMeasuringRangeChanged(object? sender, EvaluableMeasuringRangeChangedEventArgs e)
    {
        // Passes both bounds from the event, so the device model is not read again.
        UpdateAxisRangesOnCharts(e.MinRange, e.MaxRange);
    }

    /// <summary>
    /// If either bound is missing, both are read from the device model. Example: the event passes 0
    /// and 100, which are used directly, while ActivateContent passes neither, so the current range
    /// is read.
    /// </summary>
    private void UpdateAxisRangesOnCharts(double? minRange = null, double? maxRange = null)
    {
        if (minRange is null || maxRange is null)
        {
            (minRange, maxRange) = DeviceModel!.GetActualEvaluableMeasurementRange();
        }

        // The same range sets the signal chart's y-axis and the configuration chart's x-axis,
        // keeping both on the process value scale.
        _signalSourceChart?.SetAxisYRangeByCode(minRange.Value, maxRange.Value);
        _analogOutputConfigChart?.SetAxisXRangeByCode(minRange.Value, maxRange.Value);
    }

    private void UpdateLabelsOnCharts()
    {
        // The label comes from the description of the source parameter's current state flag. This
        // line dereferences the parameter without a null check, so it must already be initialized.
        var chartLabel = _analogOutputSourceParameter.ActualStateFlag.GetDescription();

        if (_signalSourceChart != null)
        {
            _signalSourceChart.AxisYLabel = chartLabel;
        }

        if (_analogOutputConfigChart != null)
        {
            _analogOutputConfigChart.AxisXLabel = chartLabel;
            // The configuration chart's Tag also records the current state flag.
            _analogOutputConfigChart.Tag = _analogOutputSourceParameter.ActualStateFlag;
        }
    }
}
