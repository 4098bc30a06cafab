/*
 * Builds a settings group for encoder documents with one combo box for the eccentricity mode
 * parameter, shown only when the device model has that parameter. The help tip is assigned behind
 * the same guard, so a device without the parameter gets an empty group with no help id.
 * SortingIndex is 1, and the group's help id does not depend on the device model type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Help;
using Ralrarex.Plugins.Sensors.EBxxx.Parameter;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.LeftPane.Encoder;

public class EccentricityCompensationGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
{
    private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

    public EccentricityCompensationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
        : base(deviceModelManager) =>
        _helpTipServiceAllocator = helpTipServiceAllocator;

    public override int SortingIndex => 1;
    public override string DisplayName => GroupTitles.EccentricityCompensation;

    /// <summary>
    /// The item argument is ignored; association depends only on the document being an encoder
    /// document.
    /// </summary>
    public override bool IsGroupAssociatedWith(Common.PluginInterfaces.AddOn.IItemModelContainer item, Common.PluginInterfaces.IDocViewModel doc)
        => doc is EncoderDocViewModelBase;

    protected override void InitializeDeviceGroupComponents()
    {
        // Returning early here means the null-forgiving GetParameter below runs only after
        // HasParameter has reported the parameter present.
        if (!DeviceModel.HasParameter<IEccentricityConcentrationModeParameter>()) return;
        _helpTipServiceAllocator.Assign(this, HelpIds.EccentricityCompensation);

        AddComponent<DeviceGroupTextAndComboBoxViewModel>(new DeviceGroupTextAndComboBoxViewModel(
            DeviceModel.GetParameter<IEccentricityConcentrationModeParameter>()!));
    }
}
