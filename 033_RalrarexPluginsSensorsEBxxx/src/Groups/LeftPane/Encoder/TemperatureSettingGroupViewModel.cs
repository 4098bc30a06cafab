/*
 * Encoder temperature-settings group, attached to every encoder document but filled only for model
 * 40001, with min and max temperature text boxes. The help tip is assigned in the constructor, so
 * it is set whatever the model.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.Encoder;

using Help;
using Parameter;
using DeviceModelAdditions = DeviceModelAdditions;

public class TemperatureSettingGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    public TemperatureSettingGroupViewModel(IDeviceModelManager deviceModelManager,
        IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager)
    {
        helpTipServiceAllocator.Assign(this, HelpIds.EncoderTemperaturSettings);
    }

    public override string DisplayName => GroupTitles.TemperatureSettings;

    /// <summary>
    /// Shares sorting index 6 with SquareWaveOutputGroupViewModel.
    /// </summary>
    public override int SortingIndex => 6;


    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is EncoderDocViewModelBase;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Any other model returns here, leaving the group empty.
        if (DeviceModel is not EBxxxDeviceModel40001)
            return;

        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MinTemperatureSettingsParameter>()));
        AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<MaxTemperatureSettingsParameter>()));
    }
}
