/*
 * Switching signal channels tab nested inside the monitoring tabbed document, with sorting index
 * 2. It is a tabbed container over SELTETORDeviceModelBase and adds no content of its own.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Monitoring.SubDocs.SwitchingSignalChannels; 

public class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<SELTETORDeviceModelBase> {
    public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }


    public override int SortingIndex => 2;


    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is MonitoringTabbedDocViewModel;
}
