/*
 * Switching-signal-channel tab nested in the parametrization tab. It attaches only to
 * ParametrizationTabbedDocViewModel, where it takes sorting index 2 against the save-and-restore
 * doc's 4, and sets its title in the constructor.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Parametrization.SubDocs;

public sealed class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<OM60DeviceModelBase>
{
    public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }

    public override int SortingIndex => 2;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is ParametrizationTabbedDocViewModel;
    }
}
