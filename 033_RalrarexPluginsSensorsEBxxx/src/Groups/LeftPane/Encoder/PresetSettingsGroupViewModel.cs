/*
 * Builds the encoder preset group: a text box for the preset position value followed by a button
 * that runs the preset position command. Unlike the neighbouring groups, the help tip is assigned
 * once in the constructor with a fixed id, so it does not depend on the device model type and no
 * allocator field is kept.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.Encoder;

public class PresetSettingsGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    public PresetSettingsGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager) => helpTipServiceAllocator.Assign(this, HelpIds.EncoderPresetSettings);

    public override int SortingIndex => 2;
    public override string DisplayName => GroupTitles.PresetSettings;

    public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc) =>
        doc is EncoderDocViewModelBase;

    protected override void InitializeDeviceGroupComponents()
    {
        // No HasParameter or command check guards these lookups; the preset parameter and command
        // are assumed present on every encoder device model.
        AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PresetPositionParameter>()!));
        // The command is looked up twice, once for the button title and once as the command the
        // button runs; both lookups must return a non-null command.
        AddComponent<DeviceGroupButtonViewModel>(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<PresetPositionCommand>()!.Title, DeviceModel.GetCommand<PresetPositionCommand>()!));
    }
}
