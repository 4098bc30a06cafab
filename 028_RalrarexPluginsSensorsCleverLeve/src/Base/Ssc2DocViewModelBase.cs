/*
 * Provides the document view for the second switch output (SSC 2). It adds a binary
 * state-over-time chart fed by LbfsStateSignal and places sliders for the Switch2 window min/max
 * and hysteresis parameters. On CleverLevelFlexDeviceModel3014 the sliders depend on
 * output-function and switch-mode visibility conditions, and SetSliders reruns whenever the switch
 * mode changes. Other models get one range slider, gated by trigger type and output settings where
 * the device has those parameters. Dispose removes the switch-mode handler before base disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Plugins.Sensors.CleverLevel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Signals;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Base;

public class Ssc2DocViewModelBase : ChartDocViewModelBase
{
    /// <summary>
    /// Output states treated as non-analog; the window range slider is shown only while the
    /// output-settings parameter holds one of these four.
    /// </summary>
    private readonly List<System.Enum> _nonAnalogOutputStates =
    [
        SwitchOutputSettingsParameterBase.States.Pnp,
        SwitchOutputSettingsParameterBase.States.Npn,
        SwitchOutputSettingsParameterBase.States.DigitalPushPull,
        SwitchOutputSettingsParameterBase.States.Disabled
    ];

    public Ssc2DocViewModelBase(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory,
        IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager, chartAreaFactory,
        helpTipServiceAllocator) { }

    public override int SortingIndex => 1;
    public override string DisplayName => DocTitles.Switch2;

    public override void Dispose()
    {
        // The switch-mode parameter is only fetched for the 3014 model, so it may be null on
        // other models, which UnsubscribeValueChanged allows.
        _switchModeParam!.UnsubscribeValueChanged(SwitchModeParam_ValueChanged);
        base.Dispose();
    }

    /// <summary>
    /// These are the same three Switch2 parameters that AddChartSlidersToCharts binds to sliders.
    /// </summary>
    protected override void SetLineSignalDependentParameters() =>
        _lineSignalDependentParameters =
        [
            DeviceModel!.GetParameter<Switch2HysteresisParameter>(),
            DeviceModel!.GetParameter<Switch2WindowMinParameter>(),
            DeviceModel!.GetParameter<Switch2WindowMaxParameter>()
        ];

    protected override void InitializeBinaryChart()
    {
        // Devices without the SSC state signal get no binary chart, so _sscBinaryChart stays
        // unset.
        if (!DeviceModel!.HasSignal<LbfsStateSignal>())
        {
            return;
        }

        var config = new ChartDefinition { ChartTitle = "SSC 2 State over Time", ChartIdentifier = ChartKeys.Ssc2Binary };

        _sscBinaryChart =
            AddDeviceDocComponent(CreateBinaryLineOverTimeChartAreaViewModel(config));
    }

    protected override void AddValueToBinaryChart()
    {
        // This repeats InitializeBinaryChart's guard, so _sscBinaryChart is only dereferenced on
        // devices where that method created it.
        if (!DeviceModel!.HasSignal<LbfsStateSignal>())
        {
            return;
        }

        // Each raw signal value is mapped to an on/off level through InterpreterFunc.
        var dataSource = new BinaryOverTimeNumericSignalDataSource(DeviceModel!.GetSignal<LbfsStateSignal>(),
            InterpreterFunc);
        _sscBinaryChart!.SetGraph("SSC 2", dataSource, SignalColors.AlertColor);
    }

    protected override void AddChartSlidersToCharts()
    {
        _lowerLimitParam = DeviceModel!.GetParameter<Switch2WindowMinParameter>();
        _upperLimitParam = DeviceModel!.GetParameter<Switch2WindowMaxParameter>();
        _hysteresisParameter = DeviceModel!.GetParameter<Switch2HysteresisParameter>();
        // Only the 3014 model chooses sliders by switch mode; every other model takes the fixed
        // range-slider path in the else branch.
        if (DeviceModel is CleverLevelFlexDeviceModel3014)
        {
            _switchModeParam = DeviceModel!.GetParameter<Ssc2SwitchModeParameter>();
            StateVisibilityCondition signalStateCondition = new(
                DeviceModel!.GetParameter<Switch2OutputFunctionParameter>(),
                Switch2OutputFunctionParameter.States.Ssc2State);
            StateVisibilityCondition windowModeCondition = new(
                _switchModeParam,
                SscSwitchModeParameterBase.States.Window);
            StateVisibilityCondition twoPointModeCondition = new(
                _switchModeParam,
                SscSwitchModeParameterBase.States.TwoPoint);
            StateVisibilityCondition singlePointModeCondition = new(
                _switchModeParam,
                SscSwitchModeParameterBase.States.SinglePoint);
            // Each slider condition requires the output function to be Ssc2State and the switch
            // mode to match, e.g. window sliders need Ssc2State and Window together.
            _switchWindowVisCon = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
                signalStateCondition, windowModeCondition);
            _switchTwoPointVisCon = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
                signalStateCondition, twoPointModeCondition);
            _switchSingleVisCon = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
                signalStateCondition, singlePointModeCondition);
            // The conditions are built before subscribing, so SetSliders can run now for the
            // current mode and again on every later mode change.
            _switchModeParam.SubscribeValueChanged(SwitchModeParam_ValueChanged);
            SetSliders();
        }
        else
        {
            // The result may be null when the device has neither trigger-type nor output-settings
            // parameter.
            var isShownWhenWindowAsTriggerType = GetWindowSlidersVisibilityCondition();
            AddRangeSlider(_lowerLimitParam, _upperLimitParam, isShownWhenWindowAsTriggerType, _hysteresisParameter);
        }
    }

    /// <summary>
    /// Any switch-mode change rebuilds the sliders, whatever the new value.
    /// </summary>
    private void SwitchModeParam_ValueChanged(object? sender, ValueChangedEventArgs<object?> e) => SetSliders();

    private IVisibilityCondition? GetWindowSlidersVisibilityCondition()
    {
        List<IVisibilityCondition> conditions = [];
        if (DeviceModel!.HasParameter<Switch2TriggerTypeParameter>())
        {
            conditions.Add(new StateVisibilityCondition(DeviceModel!.GetParameter<Switch2TriggerTypeParameter>(),
            SwitchTriggerTypeParameterBase.States.Window));
        }

        if (DeviceModel.HasParameter<Switch2OutputSettingsParameter>())
        {

            conditions.Add(new StateVisibilityCondition(DeviceModel!.GetParameter<Switch2OutputSettingsParameter>(),
                _nonAnalogOutputStates));
        }

        // With no conditions this returns null, with one it returns that condition unwrapped, and
        // with two it returns both ANDed: trigger type Window and a non-analog output state.
        return conditions.Count switch
        {
            0 => null,
            1 => conditions[0],
            _ => new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And, conditions.ToArray())
        };
    }

    /// <summary>
    /// The value is truncated to int and bit 1 is tested, so 1 maps to true, while 2, 3 and 2.7
    /// (which becomes 2) map to false.
    /// </summary>
    private static bool InterpreterFunc(double arg) => ((int)arg & 2) == 0;
}
