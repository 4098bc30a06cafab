/*
 * Adds a media-settings group with one label and combo box for the media parameter. Its sorting
 * index of 2 places it third, and it applies only to flow-speed-and-temperature documents whose
 * device model has a media parameter.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Media;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.LeftPane.DeviceTemperature;

/// <summary>
/// Group view model over the PF20x device model, holding only the media selection.
/// </summary>
public class MediaSettingsGroupViewModel : DeviceGroupBaseViewModel<IPF20xDeviceModel>
{
    /// <inheritdoc cref="MediaSettingsGroupViewModel" />
    public MediaSettingsGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
    }

    /// <inheritdoc />
    public override string DisplayName => GroupTitles.MediaSettings;

    /// <inheritdoc />
    /// <remarks>This group should be the third group.</remarks>
    public override int SortingIndex => 2;

    /// <inheritdoc />
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // The pattern match binds the document so its own device model can be asked; a model
        // without a media parameter keeps the group off that document.
        return doc is Docs.Bases.FlowSpeedAndTemperatureDocViewModelBase parameterContainer
               && parameterContainer.DeviceModel.HasParameter<IMediaParameter>();
    }

    /// <inheritdoc />
    protected override void InitializeDeviceGroupComponents()
    {
        _ = AddComponent(
            new DeviceGroupTextAndComboBoxViewModel(
                DeviceModel.GetParameter<IMediaParameter>()));
    }
}
