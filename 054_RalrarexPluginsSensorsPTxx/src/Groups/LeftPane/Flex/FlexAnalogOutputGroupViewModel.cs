/*
 * Builds the output-settings group for flex sensors: minimum and maximum output current, damping,
 * and a section for the current at sensor breakdown. That section pairs a UI-only combo box with
 * the device's alarm value and keeps the two in step both ways. An alarm value of 20000 or more
 * shows as Up-scale, anything lower as Down-scale. Picking Up-scale writes 23000 and picking
 * Down-scale writes 3500. Each change handler detaches the other parameter's handler while it
 * writes, so one edit cannot bounce back and forth between the two.
 */
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.PTxx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.PTxx.Docs;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane.Flex;

public class FlexAnalogOutputGroupViewModel : DeviceGroupBaseViewModel<PTxxDeviceModelBase>
{
    /// <summary>
    /// Device parameter holding the alarm value; set in InitializeDeviceGroupComponents and watched
    /// through AlarmParam_ValueChanged.
    /// </summary>
    private IFlexAlarmValueParameter _alarmParam;
    /// <summary>
    /// Combo-box parameter built locally by GetCurrentBreakDownParam, not read from the device
    /// model.
    /// </summary>
    private IParameterWithDeviceStates _currentBreakdownParam;

    public FlexAnalogOutputGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.OutputSettings;
    public override int SortingIndex => 4;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
        item.ItemModel is IFlexSensor &&
        doc is MonitoringDocViewModel or ParametrizationDocViewModel;

    /// <summary>
    /// Both fields are dereferenced without a null check, so this relies on
    /// InitializeDeviceGroupComponents having run first.
    /// </summary>
    public override void Dispose()
    {
        _currentBreakdownParam.UnsubscribeValueChanged(CurrentBreakdownParam_ValueChanged);
        _alarmParam.UnsubscribeValueChanged(AlarmParam_ValueChanged);
        base.Dispose();
    }

    protected override void InitializeDeviceGroupComponents()
    {
        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<IOutputCurrentMinParameter>()));

        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<IOutputCurrentMaxParameter>()));

        AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<IOutputDampingParameter>()));

        var sensorFaultSection =
            AddSection(
                new DeviceGroupSectionViewModel(
                    "Current at sensor breakdown"));

        // Detaching handlers from any earlier instances keeps them from stacking if the group is
        // initialized again.
        _currentBreakdownParam?.UnsubscribeValueChanged(CurrentBreakdownParam_ValueChanged);
        _currentBreakdownParam = GetCurrentBreakDownParam();

        _alarmParam?.UnsubscribeValueChanged(AlarmParam_ValueChanged);
        _alarmParam = DeviceModel.GetParameter<IFlexAlarmValueParameter>();
        _alarmParam.SubscribeValueChanged(AlarmParam_ValueChanged);

        // The initial state is set before subscribing, so this first SetActiveState does not run
        // CurrentBreakdownParam_ValueChanged and rewrite the alarm value. Example: an alarm value
        // of 20000 gives Up-scale, 19999 gives Down-scale.
        _currentBreakdownParam!.SetActiveState(_alarmParam!.Value >= 20000 ? OutputCurrentBreakdownParameterStates.UpScale : OutputCurrentBreakdownParameterStates.DownScale);
        _currentBreakdownParam!.SubscribeValueChanged(CurrentBreakdownParam_ValueChanged);

        sensorFaultSection.AddComponent(
            new DeviceGroupComboBoxViewModel(
                _currentBreakdownParam));

        // The editable alarm value box sits under the combo box, so the user can either pick a
        // direction or type an exact value.
        sensorFaultSection.AddComponent(
            new DeviceGroupTextAndTextBoxViewModel(
                DeviceModel.GetParameter<IFlexAlarmValueParameter>()));
    }

    /// <summary>
    /// Builds a long-valued UI parameter titled "Sensor correction" with no limiter and two states:
    /// Up-scale as 0 and Down-scale as 1. Its default is the first state EnumDeviceStates returns.
    /// </summary>
    private IParameterWithDeviceStates GetCurrentBreakDownParam()
    {
        var param = new LongUiParameter(limiter: null)
        {
            Title = "Sensor correction"
        };
        param.AddState(new DeviceState(0, OutputCurrentBreakdownParameterStates.UpScale));
        param.AddState(new DeviceState(1, OutputCurrentBreakdownParameterStates.DownScale));
        param.DefaultDeviceState = param.EnumDeviceStates().First();
        return param;
    }

    /// <summary>
    /// Runs on any alarm value change, including edits in the text box. The combo state is
    /// re-derived with the 20000 threshold while its own handler is detached, so nothing is written
    /// back. If _alarmParam is null, the lifted comparison is false and Down-scale is chosen.
    /// </summary>
    private void AlarmParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        _currentBreakdownParam.UnsubscribeValueChanged(CurrentBreakdownParam_ValueChanged);
        _currentBreakdownParam!.SetActiveState(_alarmParam?.Value >= 20000 ? OutputCurrentBreakdownParameterStates.UpScale : OutputCurrentBreakdownParameterStates.DownScale);
        _currentBreakdownParam.SubscribeValueChanged(CurrentBreakdownParam_ValueChanged);
    }

    private void CurrentBreakdownParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        _alarmParam!.UnsubscribeValueChanged(AlarmParam_ValueChanged);
        // Example: choosing Up-scale while the alarm is 3500 writes 23000, which the threshold
        // again reads as Up-scale, so both controls agree.
        _alarmParam!.Value = _currentBreakdownParam. IsStateActive(OutputCurrentBreakdownParameterStates.UpScale) ? 23000 : 3500;
        _alarmParam!.SubscribeValueChanged(AlarmParam_ValueChanged);
    }

    /// <summary>
    /// The Description attributes carry the display texts. The enum values equal the numbers 0 and
    /// 1 paired with each state in GetCurrentBreakDownParam.
    /// </summary>
    private enum OutputCurrentBreakdownParameterStates
    {
        [Description("Up-scale")] UpScale = 0,
        [Description("Down-scale")] DownScale = 1,
    }
}
