/*
 * Switching-signal-channel tab nested in the monitoring tab. It attaches only to
 * MonitoringTabbedDocViewModel, takes sorting index 0 there and sets its title once in the
 * constructor.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Monitoring.SubDocs;

public sealed class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<OM60DeviceModelBase>
{
    public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) 
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }

    public override int SortingIndex => 0;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is MonitoringTabbedDocViewModel;
    }
}
