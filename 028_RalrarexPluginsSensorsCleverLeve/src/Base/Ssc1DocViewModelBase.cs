/*
 * Provides the Switch 1 chart document. It sorts before the input/output document. It adds a
 * binary state-over-time chart only when the device model has LbfsStateSignal. The 3014 device
 * model gets three combined visibility conditions, one for each switch mode. That model also
 * subscribes to the switch mode parameter, so every change calls SetSliders again. Dispose removes
 * that subscription. All other models get a single range slider over the window limits and
 * hysteresis. For three specific models, that slider is shown only in window trigger mode.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Signals;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

using SscDeviceParameters = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

#pragma warning disable CS1591

namespace Ralrarex.Plugins.Sensors.CleverLevel.Base;

public class Ssc1DocViewModelBase : ChartDocViewModelBase
{
    public Ssc1DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory, helpTipServiceAllocator) { }

    public override int SortingIndex => 0;
    public override string DisplayName => DocTitles.Switch1;

    /// <summary>
    /// Removes the switch-mode handler attached in AddChartSlidersToCharts before base disposal
    /// runs.
    /// </summary>
    public override void Dispose()
    {
        _switchModeParam.UnsubscribeValueChanged(SwitchModeParam_ValueChanged);
        base.Dispose();
    }

    /// <summary>
    /// All three Switch 1 parameters are added unconditionally, unlike documents that check
    /// HasParameter first.
    /// </summary>
    protected override void SetLineSignalDependentParameters()
    {
        _lineSignalDependentParameters = new List<INumericParameter>(new INumericParameter[]
        {
            DeviceModel.GetParameter<Switch1HysteresisParameter>(),
            DeviceModel.GetParameter<Switch1WindowMinParameter>(),
            DeviceModel.GetParameter<Switch1WindowMaxParameter>(),
        });
    }
    protected override void InitializeBinaryChart()
    {
        // AddValueToBinaryChart repeats this same signal check, so it never uses _sscBinaryChart
        // when this method returned early.
        if (!DeviceModel.HasSignal<LbfsStateSignal>()) { return; }

        var chartDefinition = new ChartDefinition()
        {
            ChartTitle = "SSC 1 State over Time",
            ChartIdentifier = ChartKeys.Ssc1Binary,
        };

        _sscBinaryChart = AddDeviceDocComponent(CreateBinaryLineOverTimeChartAreaViewModel(chartDefinition));
    }

    protected override void AddValueToBinaryChart()
    {
        if (!DeviceModel.HasSignal<LbfsStateSignal>()) { return; }

        // InterpreterFunc turns each numeric signal sample into a binary state. The graph is
        // labelled "SSC 1" and drawn in the alert colour.
        var dataSource = new BinaryOverTimeNumericSignalDataSource(DeviceModel.GetSignal<LbfsStateSignal>(), InterpreterFunc);
        _sscBinaryChart.SetGraph("SSC 1", dataSource, SignalColors.AlertColor);
    }

    protected override void AddChartSlidersToCharts()
    {
        // These limits and the hysteresis are stored in fields for both branches. The 3014 branch
        // uses them through SetSliders instead of AddRangeSlider.
        _lowerLimitParam = DeviceModel.GetParameter<Switch1WindowMinParameter>();
        _upperLimitParam = DeviceModel.GetParameter<Switch1WindowMaxParameter>();
        _hysteresisParameter = DeviceModel.GetParameter<Switch1HysteresisParameter>();

        if (DeviceModel is CleverLevelFlexDeviceModel3014)
        {
            _switchModeParam = DeviceModel.GetParameter<SscDeviceParameters.Ssc1.Misc.Ssc1SwitchModeParameter>();

            // Each combined condition requires the output function to be Ssc1State and the switch
            // mode to match one state. For example, output function Ssc1State with switch mode
            // TwoPoint satisfies only _switchTwoPointVisCon.
            var outputFunctionSscOneVisCond = new StateVisibilityCondition(DeviceModel.GetParameter<Switch1OutputFunctionParameter>(), Switch1OutputFunctionParameter.States.Ssc1State);
            var windowModeVisCond = new StateVisibilityCondition(_switchModeParam, SscDeviceParameters.Base.Misc.SscSwitchModeParameterBase.States.Window);
            var twoPointDetectionVisCond = new StateVisibilityCondition(_switchModeParam, SscDeviceParameters.Base.Misc.SscSwitchModeParameterBase.States.TwoPoint);
            var pointDetectionVisCond = new StateVisibilityCondition(_switchModeParam, SscDeviceParameters.Base.Misc.SscSwitchModeParameterBase.States.SinglePoint);

            _switchWindowVisCon = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, [outputFunctionSscOneVisCond, windowModeVisCond]);
            _switchTwoPointVisCon = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, [outputFunctionSscOneVisCond, twoPointDetectionVisCond]);
            _switchSingleVisCon = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, [outputFunctionSscOneVisCond, pointDetectionVisCond]);

            // SetSliders is called once right after subscribing, so sliders exist before any
            // switch-mode change. The return skips the generic range slider below.
            _switchModeParam.SubscribeValueChanged(SwitchModeParam_ValueChanged);
            SetSliders();

            return;
        }

        // The condition stays null for models other than 1011, 1017 and 0x0BC0, so their range
        // slider has no visibility condition.
        var visibilityCondition = default(IVisibilityCondition);
        if (DeviceModel is CleverLevelIolDeviceModel1011
            or CleverLevelIolDeviceModel1017
            or CleverLevelFlexDeviceModel0x0BC0)
        {
            visibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Switch1TriggerTypeParameter>(), SwitchTriggerTypeParameterBase.States.Window);
        }

        AddRangeSlider(_lowerLimitParam, _upperLimitParam, visibilityCondition, _hysteresisParameter);
    }

    private void SwitchModeParam_ValueChanged(object? sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object?> e)
    {
        SetSliders();
    }

    /// <summary>
    /// The cast truncates toward zero and the low bit is tested, so even values map to true. For
    /// example, 2.0 gives true, 3.0 gives false, and 2.9 becomes 2 and gives true.
    /// </summary>
    private static bool InterpreterFunc(double arg) => ((int)arg & 0x1) == 0;
}
