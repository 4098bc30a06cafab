/*
 * Builds a left-pane signal processing group for data acquisition documents. The group holds one
 * section for the input low-pass filter, which carries a help tip. The section contains a toggle
 * bound to the filter-enable parameter and a cut-off frequency combo box. The combo box is visible
 * only while that enable parameter is in its Enabled state.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.LowPassFilter;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Groups.LeftPane.DataAcquisition; 

public class SignalProcessingGroupViewModel : DeviceGroupBaseViewModel<SELTETORDeviceModelBase> {
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;


    public SignalProcessingGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager) {
        _helpTipServiceAllocator = helpTipServiceAllocator;
    }


    public override string DisplayName => GroupTitles.SignalProcessing;
    public override int SortingIndex => 1;


    /// <summary>
    /// Matches any document derived from DataAcquisitionDocViewModelBase, whether monitoring or
    /// not; the item argument is ignored.
    /// </summary>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) =>
        doc is Docs.Bases.DataAcquisitionDocViewModelBase;


    protected override void InitializeDeviceGroupComponents() {
        var inputLowPassFilterSection = AddSection(new DeviceGroupSectionViewModel("Input low-pass filter"));
        // The help tip is assigned to the section as a whole, not to its individual controls.
        _helpTipServiceAllocator.Assign(inputLowPassFilterSection, Help.HelpIds.InputLowPassFilter);

        // Kept in a local because both the toggle and the combo box's visibility condition need
        // the same parameter instance.
        var inputLowPassFilterEnableParameter = DeviceModel.GetParameter<IInputLowPassFilterEnableParameter>();
        // Enabled is passed before Disabled, pairing each parameter state with one position of the
        // switch.
        inputLowPassFilterSection.AddComponent(
            new DeviceGroupTextAndToggleSwitchViewModel(
                inputLowPassFilterEnableParameter,
                InputLowPassFilterEnableParameter.States.Enabled,
                InputLowPassFilterEnableParameter.States.Disabled));

        var cutOffFrequencyComponent = new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IInputLowPassFilterCutOffFrequencyParameter>());
        // The combo box hides whenever the enable parameter leaves the Enabled state, so the
        // cut-off frequency can be seen only while filtering is on.
        cutOffFrequencyComponent.AddVisibilityCondition(new StateVisibilityCondition(inputLowPassFilterEnableParameter, InputLowPassFilterEnableParameter.States.Enabled));
        inputLowPassFilterSection.AddComponent(cutOffFrequencyComponent);
    }
}
