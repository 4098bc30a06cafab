using System;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OE40.Docs.Monitoring;
using Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.State;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Bases;

public abstract class InputOutputDocViewModelBase : MeasurementChartDocViewModelBase
{
    #region Fields

    private IBinaryLineOverTimeChartAreaViewModel _sioBinaryChartVm;
    protected Sio1FunctionSelectionParameter _sioFunctionSelectionParameterParameter;

    #endregion

    #region Construction

    protected InputOutputDocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator)
    {
    }

    #endregion

    #region Properties

    public override string DisplayName
        => DocTitles.InputOutput;

    public override int SortingIndex
        => 3;

    #endregion

    #region Methods

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        // One class serves both the monitoring and the parametrization tab, and _isMonitoringDoc
        // decides which tab this instance belongs to.
        if (_isMonitoringDoc)
            return item is MonitoringTabbedDocViewModel;
        else
            return item is ParametrizationTabbedDocViewModel;
    }

    protected override void ActivateContent()
    {
        // The base activation runs first, then the SIO chart is refreshed for the current pin
        // function, and only then is the handler attached. Each activation adds exactly one
        // subscription, and DeactivateContent removes it again.
        base.ActivateContent();
        UpdateChartTitle();
        UpdateSioChartTitleAndGraph();
        if (_sioFunctionSelectionParameterParameter != null)
            _sioFunctionSelectionParameterParameter.ValueChanged += SioFunctionSelectionParameter_ValueChanged;
    }

    protected override void DeactivateContent()
    {
        // This undoes the subscription made in ActivateContent. Without it, each later activation
        // would stack another handler, and every change of the pin function would rebuild the
        // graph several times.
        if (_sioFunctionSelectionParameterParameter != null)
            _sioFunctionSelectionParameterParameter.ValueChanged -= SioFunctionSelectionParameter_ValueChanged;
        base.DeactivateContent();
    }

    protected override void InitializeDeviceDocComponents()
    {
        // The parameter is fetched first because UpdateSioChartTitleAndGraph and the activation
        // hooks read this field.
        _sioFunctionSelectionParameterParameter = DeviceModel.GetParameter<Sio1FunctionSelectionParameter>();
        InitializeSioBinaryChart();
        InitializeMeasurementValueChart();
        // This must run after InitializeMeasurementValueChart, because it adds sliders to
        // _measurementValueChart.
        AddChartSlidersToCharts();
    }

    protected override void AddChartSlidersToCharts()
    {
        // For each switching output, the plain switch-point slider shows when its switch mode is
        // Inactive and the range slider shows when it is Active. Both also require SIO 1 to be
        // routed to that output. The pairs use separate condition instances even where the states
        // match.
        StateVisibilityCondition ssc1SwitchModeIsInactive = new(DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc.Ssc1SwitchModeParameter>(), Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.SscSwitchModeParameterBase.States.Inactive);
        StateVisibilityCondition sio1FunctionIsSsc1 = new(DeviceModel.GetParameter<Sio1FunctionSelectionParameter>(), Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios.SioFunctionSelectionParameterBase.States.SswitchingOutput1);
        StateVisibilityCondition ssc1SwitchModeIsActive = new(DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc.Ssc1SwitchModeParameter>(), Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.SscSwitchModeParameterBase.States.Active);
        StateVisibilityCondition sio1FunctionIsSsc1ForRange = new(DeviceModel.GetParameter<Sio1FunctionSelectionParameter>(), Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios.SioFunctionSelectionParameterBase.States.SswitchingOutput1);
        StateVisibilityCondition ssc2SwitchModeIsInactive = new(DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc.Ssc2SwitchModeParameter>(), Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.SscSwitchModeParameterBase.States.Inactive);
        StateVisibilityCondition sio1FunctionIsSsc2 = new(DeviceModel.GetParameter<Sio1FunctionSelectionParameter>(), Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios.SioFunctionSelectionParameterBase.States.SswitchingOutput2);
        StateVisibilityCondition ssc2SwitchModeIsActive = new(DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc.Ssc2SwitchModeParameter>(), Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.SscSwitchModeParameterBase.States.Active);
        StateVisibilityCondition sio1FunctionIsSsc2ForRange = new(DeviceModel.GetParameter<Sio1FunctionSelectionParameter>(), Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Sios.SioFunctionSelectionParameterBase.States.SswitchingOutput2);

        // Chart slider parameters
        ChartRangeSliderConfig upperUpperInnerRangeSliderConfig = new()
        {
            Orientation = SliderOrientation.Vertical,
            IsBackgroundInsideFilled = true,
            ParameterLowerSlider = DeviceModel.GetParameter<Ssc1SetPoint2FloatParameter>(),
            ParameterUpperSlider = DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>(),
            VisibilityCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, ssc1SwitchModeIsActive, sio1FunctionIsSsc1ForRange),
            IsReadOnly = true,
        };
        // Set point 1 drives this single slider and also the upper handle of the range slider
        // above. They are never visible together, because their switch-mode conditions exclude
        // each other.
        ChartSliderConfig upperUpperSliderConfig = new()
        {
            Orientation = SliderOrientation.Vertical,
            Title = "Switch point",
            Parameter = DeviceModel.GetParameter<Ssc1SetPoint1FloatParameter>(),
            VisibilityCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, ssc1SwitchModeIsInactive, sio1FunctionIsSsc1),
            IsReadOnly = true,
        };
        ChartRangeSliderConfig lowerUpperInnerRangeSliderConfig = new()
        {
            Orientation = SliderOrientation.Vertical,
            IsBackgroundInsideFilled = true,
            ParameterLowerSlider = DeviceModel.GetParameter<Ssc2SetPoint2FloatParameter>(),
            ParameterUpperSlider = DeviceModel.GetParameter<Ssc2SetPoint1FloatParameter>(),
            VisibilityCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, ssc2SwitchModeIsActive, sio1FunctionIsSsc2ForRange),
            IsReadOnly = true,
        };
        ChartSliderConfig lowerUpperSliderConfig = new()
        {
            Orientation = SliderOrientation.Vertical,
            Title = "Switch point",
            Parameter = DeviceModel.GetParameter<Ssc2SetPoint1FloatParameter>(),
            VisibilityCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, ssc2SwitchModeIsInactive, sio1FunctionIsSsc2),
            IsReadOnly = true,
        };

        // Add the sliders and bind their band visibility to the polarity
        var upperUpperSlider = _measurementValueChart.AddSlider(upperUpperSliderConfig);
        var upperUpperInnerRangeSlider = _measurementValueChart.AddRangeSlider(upperUpperInnerRangeSliderConfig);
        var ssc1PolarityParameter = DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc.Ssc1PolarityParameter>();
        // ActiveHighNo and ActiveLowNo select which side of the switch point is shaded. The range
        // slider shades inner or outer, the single slider lower or upper, so the bands follow the
        // SSC1 polarity.
        upperUpperInnerRangeSlider.BindInnerOuterBandVisibilityToParameter(ssc1PolarityParameter, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.ActiveHighNo, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.ActiveLowNo);
        upperUpperSlider.BindLowerUpperBandVisibilityToParameter(ssc1PolarityParameter, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.ActiveHighNo, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.ActiveLowNo);
        var lowerUpperSlider = _measurementValueChart.AddSlider(lowerUpperSliderConfig);
        var lowerUpperInnerRangeSlider = _measurementValueChart.AddRangeSlider(lowerUpperInnerRangeSliderConfig);
        var ssc2PolarityParameter = DeviceModel.GetParameter<Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc.Ssc2PolarityParameter>();
        // This is the same polarity binding as for SSC1, driven by the SSC2 polarity parameter.
        lowerUpperInnerRangeSlider.BindInnerOuterBandVisibilityToParameter(ssc2PolarityParameter, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.ActiveHighNo, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.ActiveLowNo);
        lowerUpperSlider.BindLowerUpperBandVisibilityToParameter(ssc2PolarityParameter, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.ActiveHighNo, Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc.PolarityParameterBase.States.ActiveLowNo);
    }

    private void UpdateSioChartTitleAndGraph()
    {
        // The title is rewritten before the Undefined check, so it follows the parameter even when
        // the graph is left unchanged.
        _sioBinaryChartVm.Title = EnumUtils.GetTitle(_sioFunctionSelectionParameterParameter.ActualStateFlag) + " over Time as SIO 1 (DI)";

        // With an Undefined function there is no signal to pick, so the previously set graph stays
        // in place.
        if (_sioFunctionSelectionParameterParameter.ActualStateFlag is BasicParameterStates.Unknown)
            return;

        // Each pin function maps to the state signal it outputs. Any state not listed here,
        // including one added later, throws instead of charting a wrong signal.
        IStateSignal ssc1Signal = _sioFunctionSelectionParameterParameter.ActualStateFlag switch
        {
            Sio1FunctionSelectionParameter.States.SswitchingOutput1 => DeviceModel.GetSignal<Ssc1StateSignal>(),
            Sio1FunctionSelectionParameter.States.SswitchingOutput2 => DeviceModel.GetSignal<Ssc2StateSignal>(),
            Sio1FunctionSelectionParameter.States.Dalarm => DeviceModel.GetSignal<AlarmStateSignal>(),
            Sio1FunctionSelectionParameter.States.SqualityBit => DeviceModel.GetSignal<QualityBitStateSignal>(),
            _ => throw new ArgumentOutOfRangeException(nameof(_sioFunctionSelectionParameterParameter.ActualStateFlag)),
        };

        _sioBinaryChartVm.SetGraph("SSC1", new BinaryOverTimeSignalDataSource(ssc1Signal), SignalColors.AlertColor);
    }

    private void InitializeSioBinaryChart()
    {
        // This placeholder title is replaced by UpdateSioChartTitleAndGraph on activation. The
        // help tip is attached to this same title object.
        var chartTitle = new ChartTitle(string.Empty);
        // The chart starts on the SSC1 state signal until the actual pin function selects the
        // signal to show.
        var chartConfig = new BinaryOverTimeSignalDataSource(DeviceModel.GetSignal<Ssc1StateSignal>());

        _helpTipServiceAllocator.Assign(chartTitle, "OE40.SwitchingOutputOverTime");
        // The chart is registered as a device doc component, and its settings are stored under
        // ChartKeys.SioBinary.
        _sioBinaryChartVm = AddDeviceDocComponent(_chartAreaFactory.CreateBinaryLineOverTimeChartAreaViewModel(chartTitle, CreateChartSettingSelector(ChartKeys.SioBinary)));
        _sioBinaryChartVm.SetGraph("SIO", chartConfig, SignalColors.AlertColor);
    }

    /// <summary>
    /// Raised whenever the pin function changes while the doc is active, so the title and graph
    /// follow the new selection.
    /// </summary>
    private void SioFunctionSelectionParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        => UpdateSioChartTitleAndGraph();

    #endregion
}
