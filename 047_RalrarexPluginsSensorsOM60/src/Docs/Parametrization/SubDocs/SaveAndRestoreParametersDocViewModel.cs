/*
 * Save-and-restore document placed under the parametrization tab with sorting index 4. A fixed
 * read-only property reports it as never a monitoring doc, and InitializeDeviceDocComponents adds
 * no components here.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization.SubDocs;

public sealed class SaveAndRestoreParametersDocViewModel : DeviceDocBaseViewModel<OM60DeviceModelBase>
{
    public SaveAndRestoreParametersDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.SaveAndRestoreParameters;
    }

    public override int SortingIndex => 4;

    public bool IsMonitoringDoc => false;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is ParametrizationTabbedDocViewModel;
    }

    protected override void InitializeDeviceDocComponents()
    {
    }
}
