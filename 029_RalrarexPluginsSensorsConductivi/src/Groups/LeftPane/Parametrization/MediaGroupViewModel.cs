/*
 * Builds the media parameter group shown with the local user interface monitoring and
 * parametrization documents. InitializeDeviceGroupComponents adds four sections titled Medium 1 to
 * Medium 4, each holding three text box rows for that medium's label, range start and range end
 * parameters. Every parameter is fetched from the device model without a HasParameter check and no
 * visibility condition is attached, so all twelve rows are added on every build of the group.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Parametrization;

public class MediaGroupViewModel : ConductivityGroupViewModelBase
{
    public MediaGroupViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
    }

    public override string DisplayName => GroupTitles.Media;

    /// <summary>
    /// Returns 5; the input group in this plugin returns 2.
    /// </summary>
    public override int SortingIndex => 5;

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Only the two local user interface document types get this group; the item argument is
        // not consulted.
        return doc is LocalUserInterfaceMonitoringDocViewModel or LocalUserInterfaceParametrizationDocViewModel;
    }

    protected override void InitializeDeviceGroupComponents()
    {
        // Sections are added in medium order, and each keeps its rows in label, start, end order.
        var medium1Container = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Medium 1"));

        // Each row goes into the medium's section container returned by AddComponentContainer, not
        // into the group directly, so the three rows sit under that section's title.
        medium1Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium1LabelParameter>()));
        medium1Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium1RangeStartParameter>()));
        medium1Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium1RangeEndParameter>()));

        var medium2Container = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Medium 2"));

        medium2Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium2LabelParameter>()));
        medium2Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium2RangeStartParameter>()));
        medium2Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium2RangeEndParameter>()));

        var medium3Container = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Medium 3"));

        medium3Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium3LabelParameter>()));
        medium3Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium3RangeStartParameter>()));
        medium3Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium3RangeEndParameter>()));

        // The fourth section is the last; the number of media is fixed by these four blocks rather
        // than read from the device model.
        var medium4Container = AddComponentContainer<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Medium 4"));

        medium4Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium4LabelParameter>()));
        medium4Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium4RangeStartParameter>()));
        medium4Container.AddComponent<DeviceGroupTextAndTextBoxViewModel>(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IMedium4RangeEndParameter>()));
    }
}
