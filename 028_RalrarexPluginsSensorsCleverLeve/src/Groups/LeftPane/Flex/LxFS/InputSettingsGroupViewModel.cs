/*
 * Builds the input-settings panel for CleverLevelFlexDeviceModelLxFSBase devices on input/output
 * documents. The panel holds range limits, damping, an advanced hysteresis/trigger section and a
 * teach-in button. InitializeComponents creates the components from parameters of the current
 * DeviceModel, while SetupRelevantParameterCollection lists the parameters the group relies on.
 * The whole group is visible only while the calculated output mode is in its trigger state, and
 * UpdateCurrentItem subscribes to that parameter so each change re-runs the visibility check.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Input;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.CleverLevel.Base;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;
using Ralrarex.Plugins.Sensors.CleverLevel.TeachBox;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.LxFS;

public class InputSettingsGroupViewModel : ShowWhenAllReadGroupViewModelBase<CleverLevelDeviceModelBase>
{
    /// <summary>
    /// Shows the teach assistant dialog; it comes from the constructor and is used only by
    /// OpenTeachBox.
    /// </summary>
    private readonly IWindowManager _windowManager;

    public InputSettingsGroupViewModel(IDeviceModelManager deviceModelManager, IWindowManager windowManager)
        : base(deviceModelManager)
    {
        _windowManager = windowManager;
    }

    public override string DisplayName => GroupTitles.InputSettings;
    public override int SortingIndex => 1;

    /// <summary>
    /// Matches only when the item is a FlexComSensor, its device model derives from
    /// CleverLevelFlexDeviceModelLxFSBase, and the document derives from
    /// InputOutputDocViewModelBase. Any other item type returns false before the device model is
    /// looked up.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        if (item.ItemModel is not Common.Flex.Devices.FlexCom.FlexComSensor sensor) return false;
        if (!(DeviceModelManager.GetDeviceModelFor(sensor) is CleverLevelFlexDeviceModelLxFSBase)) return false;

        return doc is InputOutputDocViewModelBase;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        // The base update runs first, so DeviceModel refers to the new item before the output-mode
        // parameter is fetched from it.
        base.UpdateCurrentItem(item);

        var cmParam = DeviceModel.GetParameter<CalculatedOutputModeParameter>();
        // The handler is removed before it is added, so calling this again for the same model does
        // not attach OnValueChanged twice.
        cmParam.UnsubscribeValueChanged(OnValueChanged);
        cmParam.SubscribeValueChanged(OnValueChanged);
    }

    protected override void InitializeComponents()
    {
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IRangeMinScaledParameter>()));
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IRangeMaxScaledParameter>()));
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IInputDampingParameter>()));

        // The toggle writes Visible or Hide into this parameter, and the advanced section's
        // visibility condition reads the same parameter, so flipping the toggle shows or hides
        // that section.
        VirtualRangeHysteresisVisibilityParameter rangeVisParam = DeviceModel.GetParameter<VirtualRangeHysteresisVisibilityParameter>();
        AddComponent(new DeviceGroupTextAndToggleSwitchViewModel(rangeVisParam,
            VirtualRangeHysteresisVisibilityParameter.States.Visible,
            VirtualRangeHysteresisVisibilityParameter.States.Hide));

        var settingsSection = AddSection(new DeviceGroupSectionViewModel("Advanced input configuration"));
        // Trigger level and trigger hysteresis are optional. They are added only when the device
        // model has them, matching the checks in SetupRelevantParameterCollection.
        if (DeviceModel.HasParameter<ITriggerLevelScaledParameter>())
        {
            settingsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ITriggerLevelScaledParameter>()));
        }

        if (DeviceModel.HasParameter<ITriggerHysteresisScaledParameter>())
        {
            settingsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ITriggerHysteresisScaledParameter>()));
        }

        settingsSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IRangeHysteresisScaledParameter>()));
        settingsSection.VisibilityCondition = new StateVisibilityCondition(rangeVisParam, VirtualRangeHysteresisVisibilityParameter.States.Visible);

        var teachSection = AddSection(new DeviceGroupSectionViewModel("Teach-in"));
        teachSection.AddComponent(new DeviceGroupButtonViewModel("Open teach assistant", OpenTeachBox));

        // Sets the initial visibility. Later changes arrive through OnValueChanged once
        // UpdateCurrentItem has subscribed.
        UpdateVisibilityState();
    }

    /// <summary>
    /// Lists the unscaled range, damping, hysteresis and trigger parameters, whereas the components
    /// above edit their scaled counterparts.
    /// </summary>
    protected override void SetupRelevantParameterCollection()
    {
        var parameters = new List<IDeviceParameter>
        {
            DeviceModel.GetParameter<IRangeMinParameter>(),
            DeviceModel.GetParameter<IRangeMaxParameter>(),
            DeviceModel.GetParameter<IInputDampingParameter>(),
            DeviceModel.GetParameter<IRangeHysteresisParameter>(),
        };
        if (DeviceModel.HasParameter<ITriggerLevelParameter>())
        {
            parameters.Add(DeviceModel.GetParameter<ITriggerLevelParameter>());
        }
        if (DeviceModel.HasParameter<ITriggerHysteresisParameter>())
        {
            parameters.Add(DeviceModel.GetParameter<ITriggerHysteresisParameter>());
        }

        _parameterCollection = new ParameterCollection(parameters);
    }

    /// <summary>
    /// Opens the teach assistant for Switch1 of the current device model in a large dialog with
    /// only a Close button. The returned task is the one from the window manager's dialog call.
    /// </summary>
    private Task OpenTeachBox()
    {
        var teachBoxViewModel = new CleverLevelTeachBoxViewModel(DeviceModel, Switches.Switch1);
        var dialogViewModel = new DialogViewModel(teachBoxViewModel.DisplayName, teachBoxViewModel, DialogSize.Large, DefaultButtons.Close);

        return _windowManager.ShowSelfClosingDialogAsync(this, dialogViewModel);
    }

    /// <summary>
    /// IsVisible is true only while the calculated output mode is in TriggerMode. Any other state
    /// hides the whole group, teach-in section included.
    /// </summary>
    private void UpdateVisibilityState()
    {
        var cmParam = DeviceModel.GetParameter<CalculatedOutputModeParameter>();
        IsVisible = cmParam.IsStateActive(CalculatedOutputModeParameter.States.TriggerMode);
    }

    /// <summary>
    /// Ignores the sender and the event data and re-evaluates visibility from the parameter's
    /// current state.
    /// </summary>
    private void OnValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        UpdateVisibilityState();
    }
}
