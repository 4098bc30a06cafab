/*
 * Builds the output settings group for monitoring and parametrization documents, with a measuring
 * range section and a section for the current on sensor breakdown. The breakdown choice is a
 * two-state parameter built in this class and kept in step with the device's alarm value. An alarm
 * value of 20000 or more selects UpScale, and anything lower selects DownScale. Picking a state
 * writes 23000 or 3500 back to the alarm value. Each change handler pauses the other handler's
 * subscription while it writes, so a change is not echoed back. Subscriptions are made in
 * InitializeComponents and removed on component disposal or Dispose.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Commands;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Docs;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Groups.LeftPane.Parametrization;

public class OutputGroupViewModel : ShowWhenAllReadGroupViewModelBase<FlexTopConfigBusDeviceModel>
{
    /// <summary>
    /// Device alarm value, watched so the breakdown combo box can follow it.
    /// </summary>
    private IFlexAlarmValueParameter? _alarmParam;
    /// <summary>
    /// Combo box parameter built by GetCurrentBreakDownParam, not read from the device model.
    /// </summary>
    private IParameterWithDeviceStates? _currentBreakdownParam;

    public OutputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName
    {
        get { return GroupTitles.OutputSettings; }
    }

    public override int SortingIndex
    {
        // Value 5, one below the reset group's 6.
        get { return 5; }
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return (doc is MonitoringDocViewModel) || (doc is ParametrizationDocViewModel);
    }

    public override void Dispose()
    {
        _currentBreakdownParam.UnsubscribeValueChanged(CurrentBreakdownParam_ValueChanged);
        _alarmParam.UnsubscribeValueChanged(AlarmParam_ValueChanged);

        base.Dispose();
    }

    protected override void DisposeDeviceGroupContainersAndComponents()
    {
        // Null-conditional, since components can be disposed before InitializeComponents has
        // assigned these fields.
        _alarmParam?.UnsubscribeValueChanged(AlarmParam_ValueChanged);
        _currentBreakdownParam?.UnsubscribeValueChanged(CurrentBreakdownParam_ValueChanged);
        base.DisposeDeviceGroupContainersAndComponents();
    }

    protected override void InitializeComponents()
    {
        var rangeSection = AddSection(new DeviceGroupSectionViewModel("Measuring range"));
        rangeSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IFlexOutputLowerLimitParameter>()));
        rangeSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IFlexOutputUpperLimitParameter>()));
        rangeSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IFlexDampingParameter>()));

        var breakdownCurrentSection = AddSection(new DeviceGroupSectionViewModel("Current at sensor breakdown"));

        // Detaches the handler from any earlier instance before replacing it, so repeated
        // initialization does not leave stale subscriptions on old parameters.
        _currentBreakdownParam?.UnsubscribeValueChanged(CurrentBreakdownParam_ValueChanged);
        _currentBreakdownParam = GetCurrentBreakDownParam();

        _alarmParam?.UnsubscribeValueChanged(AlarmParam_ValueChanged);
        _alarmParam = DeviceModel.GetParameter<IFlexAlarmValueParameter>();
        _alarmParam.SubscribeValueChanged(AlarmParam_ValueChanged);

        // The state is set before subscribing, so this first sync does not fire
        // CurrentBreakdownParam_ValueChanged and overwrite the alarm value read from the device.
        _currentBreakdownParam.SetActiveState(EvaluateCurrentBreakdownParameterStateFromAlarmValue());
        _currentBreakdownParam.SubscribeValueChanged(CurrentBreakdownParam_ValueChanged);

        breakdownCurrentSection.AddComponent(new DeviceGroupComboBoxViewModel(_currentBreakdownParam));
        breakdownCurrentSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IFlexAlarmValueParameter>()));
    }

    protected override void SetupRelevantParameterCollection()
    {
        // Only device parameters are listed, so the breakdown parameter is not part of this
        // collection.
        var relevantParameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<IFlexAlarmValueParameter>(),
            DeviceModel.GetParameter<IFlexDampingParameter>(),
            DeviceModel.GetParameter<IFlexOutputLowerLimitParameter>(),
            DeviceModel.GetParameter<IFlexOutputUpperLimitParameter>()
        };

        _parameterCollection = new ParameterCollection(relevantParameters);
    }

    private void AlarmParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // The subscription is paused so that setting the state does not run
        // CurrentBreakdownParam_ValueChanged, which would rewrite the alarm value to 23000 or
        // 3500.
        _currentBreakdownParam.UnsubscribeValueChanged(CurrentBreakdownParam_ValueChanged);

        _currentBreakdownParam.SetActiveState(EvaluateCurrentBreakdownParameterStateFromAlarmValue());

        _currentBreakdownParam.SubscribeValueChanged(CurrentBreakdownParam_ValueChanged);
    }

    private OutputCurrentBreakdownParameterStates EvaluateCurrentBreakdownParameterStateFromAlarmValue()
    {
        // The threshold is inclusive: 20000 gives UpScale and 19999 gives DownScale. If the alarm
        // parameter or its value is null, the lifted comparison is false and the result is
        // DownScale.
        return _alarmParam?.Value >= 20000 ? OutputCurrentBreakdownParameterStates.UpScale : OutputCurrentBreakdownParameterStates.DownScale;
    }

    private void CurrentBreakdownParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // Paused so that writing the value does not run AlarmParam_ValueChanged back into the
        // breakdown state.
        _alarmParam.UnsubscribeValueChanged(AlarmParam_ValueChanged);

        // Both written values round-trip through the 20000 threshold: 23000 evaluates back to
        // UpScale and 3500 to DownScale, so the two parameters stay consistent.
        _alarmParam!.Value = _currentBreakdownParam.IsStateActive(OutputCurrentBreakdownParameterStates.UpScale)
            ? 23000
            : 3500;

        _alarmParam.SubscribeValueChanged(AlarmParam_ValueChanged);
    }

    private IParameterWithDeviceStates GetCurrentBreakDownParam()
    {
        var breakdownParam = new LongUiParameter(null)
        {
            Title = "Sensor correction"
        };

        // The device values are 0 for UpScale and 1 for DownScale. The default becomes whichever
        // state EnumDeviceStates yields first.
        breakdownParam.AddState(new DeviceState(0, OutputCurrentBreakdownParameterStates.UpScale));
        breakdownParam.AddState(new DeviceState(1, OutputCurrentBreakdownParameterStates.DownScale));
        breakdownParam.DefaultDeviceState = breakdownParam.EnumDeviceStates().First();
        // UpScale is only the starting state, because InitializeComponents overrides it right away
        // from the alarm value.
        breakdownParam.SetActiveState(OutputCurrentBreakdownParameterStates.UpScale);
        return breakdownParam;
    }
}
