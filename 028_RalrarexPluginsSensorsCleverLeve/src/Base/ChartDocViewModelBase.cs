/*
 * Builds the CleverLevel sensor document's charts: a stationary line-signal chart, an optional
 * measurement-over-time chart and a binary chart supplied by subclasses, and draws switch-point
 * sliders on the line-signal chart. InitializeDeviceDocComponents lets the subclass pick its
 * line-signal dependent parameters, then rebuilds every chart under a lock.
 * AddValueOverTimeGraphsToCharts then fills the charts with data sources that match what the
 * device model offers. SetSliders reads the switch-mode parameter and draws a single, window or
 * two-point slider layout; the window layout swaps its lower and upper sliders whenever the two
 * limit values change order. Derived hysteresis sliders are driven by value handlers that
 * UpdateHysteresis refreshes on the UI thread whenever a dependent parameter changes.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.SensorPlugin.ValueHandler;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using UnitType = Ralrarex.Common.Utils.Unit;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Base;

public abstract class ChartDocViewModelBase : ChartDocBaseViewModel<CleverLevelDeviceModelBase>
{
    /// <summary>
    /// Serialises UpdateActiveCharts so that disposing and recreating the chart instances cannot
    /// interleave.
    /// </summary>
    private readonly object _chartInstancesLock = new();
    /// <summary>
    /// Whichever of the two window parameters currently feeds the upper end of the range slider;
    /// SliderParameter_ValueChanged compares against it to skip rebuilds when the order has not
    /// changed.
    /// </summary>
    private ILongParameter _currentRangeSliderUpperParameter;
    /// <summary>
    /// The hysteresis value handlers are kept as fields so UpdateHysteresis can refresh them after
    /// limit or hysteresis parameters change.
    /// </summary>
    private IValueHandler<object> _horizontalHysteresisMaxValueHandler;
    private IValueHandler<object> _hysteresisMaxValueHandler;
    private IValueHandler<object> _hysteresisMinValueHandler;
    protected ILongParameter _hysteresisParameter;
    protected IStationaryChartAreaViewModel _lineSignalChart;
    /// <summary>
    /// Set by the subclass in SetLineSignalDependentParameters; a value change on any of these
    /// parameters triggers UpdateHysteresis while the content is active.
    /// </summary>
    protected IList<INumericParameter> _lineSignalDependentParameters;
    protected ILongParameter _lowerLimitParam;
    private ILineOverTimeChartAreaViewModel _measurementValueChart;
    private IValueHandler<long> _singleHysteresisValueHandler;
    private ILongParameter _sliderParameter1;
    private ILongParameter _sliderParameter2;
    protected IBinaryLineOverTimeChartAreaViewModel _sscBinaryChart;
    protected ILongParameter _switchModeParam;
    protected CombinedVisibilityCondition _switchSingleVisCon;
    protected CombinedVisibilityCondition _switchTwoPointVisCon;
    protected CombinedVisibilityCondition _switchWindowVisCon;

    protected ILongParameter _upperLimitParam;
    private IVisibilityCondition _windowVisCon;
    /// <summary>
    /// When true, the sliders the user could otherwise drag are read-only; hysteresis sliders are
    /// read-only in every case.
    /// </summary>
    protected bool IsMonitoringDoc;

    protected ChartDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
        IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory,
        helpTipServiceAllocator)
    {
    }

    /// <summary>
    /// True once _measurementValueChart has been assigned by InitializeMeasurementValueChart.
    /// </summary>
    private bool MeasurementValueChartIsActive => _measurementValueChart is not null;

    private bool MeasurementShouldBeActive => DeviceModel.HasSignal<MeasurementNumericSignal>();

    protected CleverLevelDeviceModelBase CleverLevelDeviceModel => DeviceModel;

    /// <summary>
    /// Also removes the state-change handlers that DeferRangeSliderInitialize may have attached and
    /// that are still attached if InitializeRangeSlider never ran.
    /// </summary>
    public override void Dispose()
    {
        _sliderParameter1.UnsubscribeValueChanged(SliderParameter_ValueChanged);
        _sliderParameter2.UnsubscribeValueChanged(SliderParameter_ValueChanged);
        if (_sliderParameter1 != null)
            _sliderParameter1.VariableStateChanged -= SliderParamStateChange;
        if (_sliderParameter2 != null)
            _sliderParameter2.VariableStateChanged -= SliderParamStateChange;
        if (_hysteresisParameter != null)
            _hysteresisParameter.VariableStateChanged -= SliderParamStateChange;
        base.Dispose();
    }

    protected abstract void SetLineSignalDependentParameters();
    protected abstract void AddValueToBinaryChart();
    /// <summary>
    /// The subclass's dependent parameters must be set before the charts are rebuilt, because
    /// ActivateContent subscribes to that list.
    /// </summary>
    protected override void InitializeDeviceDocComponents()
    {
        SetLineSignalDependentParameters();
        UpdateActiveCharts();
    }

    protected override void ActivateContent()
    {
        // Subscribes before the base activation, then UpdateHysteresis recomputes the derived
        // sliders so they match the current parameter values at once.
        if (_lineSignalDependentParameters != null)
            foreach (var parameter in _lineSignalDependentParameters)
                parameter.ValueChanged += LineSignalDependentParameter_ValueChanged;

        base.ActivateContent();

        UpdateHysteresis();
    }

    protected override void DeactivateContent()
    {
        // Mirrors ActivateContent: the handlers added there are removed so inactive content no
        // longer refreshes the hysteresis sliders.
        base.DeactivateContent();
        if (_lineSignalDependentParameters == null)
            return;
        foreach (var parameter in _lineSignalDependentParameters)
            parameter.ValueChanged -= LineSignalDependentParameter_ValueChanged;
    }

    protected override void AddValueOverTimeGraphsToCharts()
    {
        // Either graph parameter type yields a three-point line; a model may also expose the
        // calculated measure data, in which case a second line is added to the same chart.
        if (DeviceModel is IHaveGraphParameter<ulong?> || DeviceModel is IHaveGraphParameter<long?>)
        {
            var lineDataSourceUi = CreateThreePointDataSource();
            _lineSignalChart.AddLineGraph(string.Empty, lineDataSourceUi, SignalColors.StationaryValueColor);
        }

        if (DeviceModel.HasParameter<CalculatedMeasureDataParameter>())
        {
            var lineDataSourceUi = CreateStringPointArrayDataSource();
            _lineSignalChart.AxisXLabel = "Sweep range";
            _lineSignalChart.AddLineGraph(string.Empty, lineDataSourceUi, SignalColors.StationaryValueColor);
        }

        // The measurement graph is added only when the chart exists and the model still exposes
        // the measurement signal.
        if (MeasurementValueChartIsActive && MeasurementShouldBeActive)
        {
            var numericOverTimeDataSource =
                new NumericSignalOverTimeDataSource(
                    DeviceModel.GetSignal<MeasurementNumericSignal>(), 1);
            _measurementValueChart.AddGraph("Measurement", numericOverTimeDataSource,
                SignalColors.OverTimeValueColor);
        }

        AddValueToBinaryChart();
    }

    /// <summary>
    /// Window mode: the two parameters may hold their values in either order, so the range slider
    /// is built only once their values and the hysteresis value are known. If any of the three is
    /// still in the Unknown state, building waits for state-change events instead.
    /// </summary>
    protected void AddRangeSliderWithInterchangeableSliders(ILongParameter sliderParameter1,
        ILongParameter sliderParameter2, IVisibilityCondition visCon, ILongParameter hysteresisParam)
    {
        // Drops the value-change handlers on the previous pair before the fields are replaced, so
        // a replaced parameter no longer triggers a range-slider rebuild.
        _sliderParameter1.UnsubscribeValueChanged(SliderParameter_ValueChanged);
        _sliderParameter2.UnsubscribeValueChanged(SliderParameter_ValueChanged);
        _sliderParameter1 = sliderParameter1;
        _sliderParameter2 = sliderParameter2;
        _windowVisCon = visCon;
        _hysteresisParameter = hysteresisParam;

        if (_sliderParameter1.VariableState == VariableState.Unknown
            || _sliderParameter2.VariableState == VariableState.Unknown
            || _hysteresisParameter.VariableState == VariableState.Unknown)
            DeferRangeSliderInitialize();
        else
            InitializeRangeSlider();
    }

    /// <summary>
    /// Adds a horizontal range slider between the two limits and, when a hysteresis parameter is
    /// given, two read-only sliders placed outside it. Example: lower 30, upper 70, hysteresis 5
    /// gives "Hysteresis min." at 30 − 5 = 25 and "Hysteresis max." at 70 + 5 = 75.
    /// </summary>
    protected void AddRangeSlider(INumericParameter lowerLimitParam, INumericParameter upperLimitParam,
        IVisibilityCondition visCon = null, INumericParameter hysteresisParam = null)
    {
        var rangeSliderConfig = new ChartRangeSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            IsBackgroundInsideFilled = true,
            IsBackgroundOutsideFilled = false,
            ParameterLowerSlider = lowerLimitParam,
            ParameterUpperSlider = upperLimitParam,
            VisibilityCondition = visCon,
            IsReadOnly = IsMonitoringDoc
        };
        _lineSignalChart.AddRangeSlider(rangeSliderConfig, true);

        if (!(hysteresisParam is null))
        {
            // The lambdas ignore their argument and read the parameters each time, so the slider
            // positions follow the current limit and hysteresis values.
            _hysteresisMinValueHandler = new NumericCustomizableValueHandler<object>(_ =>
                GetParameterValue(lowerLimitParam) - GetParameterValue(hysteresisParam));
            _hysteresisMaxValueHandler = new NumericCustomizableValueHandler<object>(_ =>
                GetParameterValue(upperLimitParam) + GetParameterValue(hysteresisParam));

            var hysteresisMinSliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                TitleVerticalLocation = ChartSliderVerticalTitleLocation.Top,
                Title = "Hysteresis min.",
                Color = Colors.DarkCyan,
                Parameter = hysteresisParam,
                VisibilityCondition = visCon,
                IsReadOnly = true
            };
            var hysteresisMaxSliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Horizontal,
                TitleVerticalLocation = ChartSliderVerticalTitleLocation.Bottom,
                TitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Right,
                Title = "Hysteresis max.",
                Color = Colors.DarkCyan,
                Parameter = hysteresisParam,
                VisibilityCondition = visCon,
                IsReadOnly = true
            };
            _lineSignalChart.AddSlider(hysteresisMinSliderConfig, _hysteresisMinValueHandler);
            _lineSignalChart.AddSlider(hysteresisMaxSliderConfig, _hysteresisMaxValueHandler);
        }

        // Refreshes the handlers just created so the hysteresis sliders start at the right
        // positions.
        UpdateHysteresis();
    }

    /// <summary>
    /// Single switch-point layout: one editable slider on the limit plus a read-only slider at
    /// limit minus hysteresis. Example: limit 40, hysteresis 5 places it at 35.
    /// </summary>
    protected void AddSingleSlider(ILongParameter limitParam, IVisibilityCondition visCon,
        ILongParameter hysteresisParam)
    {
        var singleSliderConfig = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            Title = "Switch point",
            Parameter = limitParam,
            VisibilityCondition = visCon,
            IsReadOnly = IsMonitoringDoc,
            IsBackgroundUpperFilled = true
        };
        _lineSignalChart.AddSlider(singleSliderConfig);

        _singleHysteresisValueHandler = new NumericCustomizableValueHandler<long>
            (x => limitParam.Value - hysteresisParam.Value);

        var hysteresisMaxSliderConfig = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            TitleVerticalLocation = ChartSliderVerticalTitleLocation.Bottom,
            TitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Right,
            Title = "Hysteresis max.",
            Color = Colors.DarkCyan,
            Parameter = hysteresisParam,
            VisibilityCondition = visCon,
            IsReadOnly = true
        };
        _lineSignalChart.AddSlider(hysteresisMaxSliderConfig, _singleHysteresisValueHandler);
        UpdateHysteresis();
    }

    /// <summary>
    /// Two-point layout: two independent editable sliders, with no hysteresis sliders, even though
    /// a hysteresis parameter is passed in.
    /// </summary>
    protected void AddTwoPointSlider(ILongParameter lowerLimitParam, ILongParameter upperLimitParam,
        ILongParameter hysteresisParam, IVisibilityCondition visCon)
    {
        var lowerSliderConfig = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            Title = "Switch point 1",
            Parameter = lowerLimitParam,
            VisibilityCondition = visCon,
            IsBackgroundUpperFilled = true,
            IsReadOnly = IsMonitoringDoc
        };
        _lineSignalChart.AddSlider(lowerSliderConfig);

        var upperSliderConfig = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Horizontal,
            Title = "Switch point 2",
            Parameter = upperLimitParam,
            VisibilityCondition = visCon,
            IsBackgroundUpperFilled = true,
            IsReadOnly = IsMonitoringDoc
        };
        _lineSignalChart.AddSlider(upperSliderConfig);
    }

    /// <summary>
    /// Adds a vertically oriented trigger-level slider and, when a hysteresis parameter is given, a
    /// read-only slider at trigger plus hysteresis; for example trigger 2.5 with hysteresis 0.5
    /// gives 3.0.
    /// </summary>
    protected void AddHorizontalChartSlider(IFloatParameter triggerParameter, IFloatParameter hysteresisParameter)
    {
        var sliderConfig = new ChartSliderConfig
        {
            Orientation = SliderOrientation.Vertical,
            Title = "Trigger level",
            TitleVerticalLocation = ChartSliderVerticalTitleLocation.Top,
            TitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Right,
            Parameter = triggerParameter,
            Color = SignalColors.AlertColor,
            IsReadOnly = IsMonitoringDoc
        };
        // On models with the virtual-range visibility parameter, the trigger slider is shown only
        // while that parameter is in its Visible state; on other models it has no visibility
        // condition.
        if (DeviceModel.HasParameter<VirtualRangeHysteresisVisibilityParameter>())
            sliderConfig.VisibilityCondition = new StateVisibilityCondition(
                (ILongParameter)DeviceModel.GetParameter<VirtualRangeHysteresisVisibilityParameter>(),
                VirtualRangeHysteresisVisibilityParameter.States.Visible);
        _lineSignalChart.AddSlider(sliderConfig);

        if (!(hysteresisParameter is null))
        {
            _horizontalHysteresisMaxValueHandler = new NumericCustomizableValueHandler<object>(_ =>
                GetParameterValue(triggerParameter) + GetParameterValue(hysteresisParameter));

            var hysteresisMaxSliderConfig = new ChartSliderConfig
            {
                Orientation = SliderOrientation.Vertical,
                TitleHorizontalLocation = ChartSliderHorizontalTitleLocation.Left,
                Title = "Trigger hysteresis",
                Parameter = hysteresisParameter,
                TitleVerticalLocation = ChartSliderVerticalTitleLocation.Top,
                Color = SignalColors.AlertColor,
                IsReadOnly = true
            };
            _lineSignalChart.AddSlider(hysteresisMaxSliderConfig, _horizontalHysteresisMaxValueHandler);
        }

        UpdateHysteresis();
    }

    /// <summary>
    /// Callers must have assigned the switch-mode, limit, hysteresis and visibility-condition
    /// fields first. Both slider collections are cleared, so any state other than the three listed
    /// leaves the chart with no sliders.
    /// </summary>
    protected void SetSliders()
    {
        _lineSignalChart.ClearRangeSliders();
        _lineSignalChart.ClearSliders();
        switch (_switchModeParam.ActualStateFlag)
        {
            case SscSwitchModeParameterBase.States.SinSingle:
                AddSingleSlider(_lowerLimitParam, _switchSingleVisCon, _hysteresisParameter);
                break;
            case SscSwitchModeParameterBase.States.Window:
                AddRangeSliderWithInterchangeableSliders(_lowerLimitParam, _upperLimitParam, _switchWindowVisCon,
                    _hysteresisParameter);
                break;
            case SscSwitchModeParameterBase.States.Middle:
                AddTwoPointSlider(_lowerLimitParam, _upperLimitParam, _hysteresisParameter,
                    _switchTwoPointVisCon);
                break;
        }
    }

    /// <summary>
    /// Null-conditional, so it can be called before the line-signal chart has been created.
    /// </summary>
    protected void RemoveAllSlider()
    {
        _lineSignalChart?.ClearSliders();
        _lineSignalChart?.ClearRangeSliders();
    }

    /// <summary>
    /// The same handler is attached to all three parameters; each event re-checks all of them, so
    /// initialisation happens only once the last one leaves Unknown.
    /// </summary>
    private void DeferRangeSliderInitialize()
    {
        _sliderParameter1.VariableStateChanged += SliderParamStateChange;
        _sliderParameter2.VariableStateChanged += SliderParamStateChange;
        _hysteresisParameter.VariableStateChanged += SliderParamStateChange;
    }

    private void SliderParamStateChange(object sender, IVariableState e)
    {
        if (_sliderParameter1.VariableState != VariableState.Unknown
            && _sliderParameter2.VariableState != VariableState.Unknown
            && _hysteresisParameter.VariableState != VariableState.Unknown)
            InitializeRangeSlider();
    }

    /// <summary>
    /// Detaches the state handlers before building, so a later state change cannot build the range
    /// slider a second time, and only then starts listening for value changes that may swap the
    /// sliders.
    /// </summary>
    private void InitializeRangeSlider()
    {
        _sliderParameter1.VariableStateChanged -= SliderParamStateChange;
        _sliderParameter2.VariableStateChanged -= SliderParamStateChange;
        _hysteresisParameter.VariableStateChanged -= SliderParamStateChange;
        SetRangeSliderBasedOnBiggerSliderParameter();
        _sliderParameter1.SubscribeValueChanged(SliderParameter_ValueChanged);
        _sliderParameter2.SubscribeValueChanged(SliderParameter_ValueChanged);
    }

    /// <summary>
    /// Ignored while the window layout is not visible. The parameter with the larger value should
    /// feed the upper slider; if that is already the case nothing is rebuilt. Example: slider 1 =
    /// 80 and slider 2 = 20 puts slider 1 on top; if slider 1 drops to 10, slider 2 becomes larger,
    /// the sliders are cleared on the UI thread and then rebuilt swapped.
    /// </summary>
    private void SliderParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        if (!_windowVisCon.IsFulfilled) return;
        var changedParameter =
            _sliderParameter1.Value > _sliderParameter2.Value ? _sliderParameter1 : _sliderParameter2;
        if (_currentRangeSliderUpperParameter == changedParameter) return;
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lineSignalChart?.ClearRangeSliders();
            _lineSignalChart?.ClearSliders();
        });
        SetRangeSliderBasedOnBiggerSliderParameter();
    }

    /// <summary>
    /// On equal values the else branch is taken, so slider 2 becomes the upper parameter.
    /// </summary>
    private void SetRangeSliderBasedOnBiggerSliderParameter()
    {
        var val1 = _sliderParameter1.Value;
        var val2 = _sliderParameter2.Value;
        if (val1 > val2)
        {
            AddRangeSlider(_sliderParameter2, _sliderParameter1, _windowVisCon, _hysteresisParameter);
            _currentRangeSliderUpperParameter = _sliderParameter1;
        }
        else
        {
            AddRangeSlider(_sliderParameter1, _sliderParameter2, _windowVisCon, _hysteresisParameter);
            _currentRangeSliderUpperParameter = _sliderParameter2;
        }
    }

    private IStationaryDataSource CreateThreePointDataSource()
    {
        // The 3014 model's three-point source gets 100 data points, every other model 90.
        var dataPointsCount = DeviceModel is CleverLevelFlexDeviceModel3014 ? 100 : 90;
        // The chart's bottom line, as the PADxx's three-point chart draws it.
        const int ThreePointGraphYBottom = 20;
        // The ulong variant is checked first; a model that exposes neither graph type reaches the
        // exception below.
        if (DeviceModel is IHaveGraphParameter<ulong?> deviceModelUlongGraph)
            return new ThreePointStationaryDataSourceUlong(deviceModelUlongGraph.GraphParameter,
                CleverLevelDeviceModel.MeasurementXMax, dataPointsCount, ThreePointGraphYBottom);
        if (DeviceModel is IHaveGraphParameter<long?> deviceModelLongGraph)
            return new ThreePointStationaryDataSourceLong(deviceModelLongGraph.GraphParameter,
                CleverLevelDeviceModel.MeasurementXMax, dataPointsCount, ThreePointGraphYBottom);

        throw new InvalidDeviceModelException($"Device model {DeviceModel.GetType().FullName} does not support" +
                                              $" graph parameter.");
    }

    /// <summary>
    /// Only reached when the model has the calculated measure data parameter, so the throw is a
    /// guard; the model's conversion function turns the parameter's data into point Y values.
    /// </summary>
    private IStationaryDataSource CreateStringPointArrayDataSource()
    {
        if (DeviceModel.HasParameter<CalculatedMeasureDataParameter>())
            return new StringPointArrayDataSource(DeviceModel.GetParameter<CalculatedMeasureDataParameter>(),
                DeviceModel.BytesToPointYValuesConversionFunc);
        throw new InvalidDeviceModelException($"Device model {DeviceModel.GetType().FullName} does not support" +
                                              $" graph parameter.");
    }

    private void LineSignalDependentParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateHysteresis();
    }

    /// <summary>
    /// Runs on the UI thread because it moves chart sliders. The 0 passed in is ignored by each
    /// handler's lambda; the new positions come from the current parameter values. Handlers not yet
    /// created are skipped by the null checks.
    /// </summary>
    private void UpdateHysteresis()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _hysteresisMinValueHandler?.SetValue(0);
            _hysteresisMaxValueHandler?.SetValue(0);
            _singleHysteresisValueHandler?.SetValue(0);
            _horizontalHysteresisMaxValueHandler?.SetValue(0);
        });
    }

    /// <summary>
    /// Disposes the current document components first, so each call yields one fresh set of charts.
    /// The line-signal chart comes first, because the time-control binding and the binary chart
    /// come after it. When the measurement chart exists, the two charts' time controls are bound in
    /// both directions with all controls linked.
    /// </summary>
    private void UpdateActiveCharts()
    {
        lock (_chartInstancesLock)
        {
            DisposeDeviceDocComponents();

            InitializeLineSignalChart();

            if (MeasurementShouldBeActive)
                InitializeMeasurementValueChart();

            if (MeasurementValueChartIsActive)
                ChartUtils.BindFunctionOfTimeControlsReciprocal(_lineSignalChart as IHaveTimeControls,
                    _measurementValueChart as IHaveTimeControls,
                    TimeControls.All);

            InitializeBinaryChart();
        }
    }

    private void InitializeMeasurementValueChart()
    {
        // The Y range of −5 to 105 leaves a margin around the 0–100 % measurement values, with six
        // equidistant ticks set below.
        var measurementValueChartDefinition = new ChartDefinition
        {
            ChartTitle = "Measurement over Time",
            ChartYAxisTitle = "Measurement",
            ChartIdentifier = ChartKeys.MeasurementValue,
            Unit = UnitType.Percentage,
            YMinRange = -5,
            YMaxRange = 105
        };
        _measurementValueChart =
            AddDeviceDocComponent(CreateLineOverTimeChartAreaViewModel(measurementValueChartDefinition));

        _measurementValueChart.ManualAxisTickConfigAxisY = new EquidistantAxisTickConfig(6);
    }

    protected abstract void InitializeBinaryChart();
    /// <summary>
    /// Fixed axes: range 0–100 % on X, signal 0–120 % on Y. Automatic, grow-only scaling and
    /// rectangle zoom are removed from the toolbar, so the view stays on these ranges.
    /// </summary>
    private void InitializeLineSignalChart()
    {
        var chartAxisXConfig = new ChartAxisConfig("Range", UnitType.Percentage, 0, 100);
        var chartAxisYConfig = new ChartAxisConfig("Signal", UnitType.Percentage, 0, 120);

        var title = new ChartTitle("Line Signal");
        _lineSignalChart = AddDeviceDocComponent(_chartAreaFactory.CreateStationaryChartAreaViewModel(title,
            chartAxisXConfig, chartAxisYConfig, CreateChartSettingSelector(ChartKeys.LineSignal)));
        _lineSignalChart.HasToolbarAutoScaleOptionAxisY = false;
        _lineSignalChart.HasToolbarGrowOnlyScaleOptionAxisY = false;
        _lineSignalChart.HasToolbarRectangleZoomOption = false;
        _lineSignalChart.ManualAxisTickConfigAxisY = new EquidistantAxisTickConfig(6);
    }

    /// <summary>
    /// Converts a parameter to double for the hysteresis arithmetic: long and float parameters give
    /// their raw Value, checked in that order; any other numeric parameter gives its ScaledValue.
    /// </summary>
    private static double GetParameterValue(INumericParameter parameter)
    {
        return parameter switch
        {
            ILongParameter longParameter => longParameter.Value,
            IFloatParameter floatParameter => floatParameter.Value,
            _ => parameter.ScaledValue
        };
    }
}
