/*
 * Builds the shared left-pane switch setup layout: four sections (switch points, hysteresis,
 * polarity, time filter) whose visibility follows the switch output function and the switch mode.
 * Subclasses supply the parameters through the protected fields in SetupParameters, which
 * InitializeComponents calls first, so a subclass decides which switch the layout edits.
 * Visibility is composed from state conditions joined by And/Or combined conditions rather than by
 * per-control logic.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.ResponseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay;

using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.LBFS2;

public abstract class SwitchSetupLbfsGroupViewModelBase : ShowWhenAllReadGroupViewModelBase<CleverLevelDeviceModelBase>
{
    /// <summary>
    /// Filled by a subclass in SetupParameters and read by InitializeComponents; both visibility
    /// condition fields are expected to watch the output function parameter for the layout rules
    /// below to hold.
    /// </summary>
    protected ILongParameter _hysteresisParam;
    protected IPeriodTimeParameter _periodTimeParam;
    protected IPolarityParameter _polarityParam;
    protected StateVisibilityCondition _pwmVisibilityCondition;
    protected ISscResponseDelayParameter _responseDelayParam;
    protected ISwitchTriggerParameter  _setPoint1Param;
    protected ISwitchTriggerParameter _setPoint2Param;
    protected StateVisibilityCondition _stateVisibilityCondition;
    protected ISscSwitchModeParameter _switchModeParam;
    protected ILongParameter _switchOutputFunctionParam;

    protected SwitchSetupLbfsGroupViewModelBase(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    
    public override int SortingIndex => 2;
    
    protected abstract void SetupParameters();

    /// <summary>
    /// SetupParameters must run before anything else here, since every component below is built
    /// from the fields it assigns.
    /// </summary>
    protected override void InitializeComponents()
    {
        SetupParameters();

        var switchPointSection = AddSection(new DeviceGroupSectionViewModel("Switch points"));
        var modeComboBox = new DeviceGroupTextAndComboBoxViewModel(_switchModeParam);
        // The single-point text box and the first range text box both edit set point 1; which one
        // shows depends on whether the current switch mode supports one point or two.
        var setPoint1Slider = new DeviceGroupTextAndTextBoxViewModel("Switch point", _setPoint1Param);
        var setPoint1Range = new DeviceGroupTextAndTextBoxViewModel(_setPoint1Param);
        var setPoint2Range = new DeviceGroupTextAndTextBoxViewModel(_setPoint2Param);

        var setPoint1SliderPoints =
            new StateVisibilityCondition(_switchModeParam, _switchModeParam.GetStatesWhereOnlyOnePointIsSupported());
        var setPoint1And2RangePoints =
            new StateVisibilityCondition(_switchModeParam, _switchModeParam.GetStatesWhereTwoPointsAreSupported());

        setPoint1Slider.AddVisibilityCondition(setPoint1SliderPoints);
        setPoint1Range.AddVisibilityCondition(setPoint1And2RangePoints);
        setPoint2Range.AddVisibilityCondition(setPoint1And2RangePoints);

        switchPointSection.AddComponent(modeComboBox);
        switchPointSection.AddComponent(setPoint1Slider);
        switchPointSection.AddComponent(setPoint1Range);
        switchPointSection.AddComponent(setPoint2Range);
        // The whole switch point section is shown only while the output function is in the state
        // setting, on top of each component's own condition.
        switchPointSection.VisibilityCondition = _stateVisibilityCondition;

        var enabledState =
            new StateVisibilityCondition(_switchModeParam, _switchModeParam.GetEachStateExceptDisabled());
        // Hysteresis and the response delay need both the state output function and a switch mode
        // other than disabled.
        var filter1And2RangeVisibilityCondition = new CombinedVisibilityCondition(CombinedVisibilityCondition.Operator.And,
            _stateVisibilityCondition, enabledState);

        var hysteresisSection = AddSection(new DeviceGroupSectionViewModel("Hysteresis"));
        hysteresisSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(_hysteresisParam));
        hysteresisSection.VisibilityCondition = filter1And2RangeVisibilityCondition;

        // Polarity also applies in PWM mode, so its section shows for (state and enabled) or PWM;
        // for example, PWM with the switch mode disabled still shows polarity.
        var filter1And2RangePwmVisibilityCondition = new CombinedVisibilityCondition(
            CombinedVisibilityCondition.Operator.Or,
            filter1And2RangeVisibilityCondition,
            _pwmVisibilityCondition);

        var polaritySection = AddSection(new DeviceGroupSectionViewModel("Polarity"));
        polaritySection.AddComponent(new DeviceGroupRadioBoxViewModel(_polarityParam));
        polaritySection.VisibilityCondition = filter1And2RangePwmVisibilityCondition;

        // The time filter section shows when PWM is selected or the mode is enabled; inside it the
        // response delay and the period time each keep their own narrower condition, so with PWM
        // selected only the period time is shown.
        var pwmEnabledStateCombinedVisibilityCondition = new CombinedVisibilityCondition(
            CombinedVisibilityCondition.Operator.Or,
            _pwmVisibilityCondition,
            enabledState);

        var timeFilter = AddSection(new DeviceGroupSectionViewModel("Time filter"));
        DeviceGroupTextAndTextBoxViewModel responseDelay = new(_responseDelayParam);
        responseDelay.AddVisibilityCondition(filter1And2RangeVisibilityCondition);
        timeFilter.AddComponent(responseDelay);
        DeviceGroupTextAndTextBoxViewModel periodTime = new(_periodTimeParam);
        periodTime.AddVisibilityCondition(_pwmVisibilityCondition);
        timeFilter.AddComponent(periodTime);
        timeFilter.VisibilityCondition = pwmEnabledStateCombinedVisibilityCondition;
    }
}
