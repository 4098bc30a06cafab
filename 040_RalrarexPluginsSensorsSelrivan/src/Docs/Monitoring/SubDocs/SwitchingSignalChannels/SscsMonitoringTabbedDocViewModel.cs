/*
 * Switching-signal-channel tab document nested inside monitoring: it is associated only with a
 * MonitoringTabbedDocViewModel item, never directly with a device page.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Selrivan.Docs.Monitoring.SubDocs.SwitchingSignalChannels;

public sealed class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<SelrivanDeviceModelBase>
{
    public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }
    
    /// <summary>
    /// Sort position 0 among the documents under the monitoring tab.
    /// </summary>
    public override int SortingIndex => 0;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is MonitoringTabbedDocViewModel;
    }
}
