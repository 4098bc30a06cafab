/*
 * Top-level tabbed Monitoring document shown on device pages with sorting index 0. Monitoring
 * sub-documents in this document set name this type in IsAssociatedWithItem.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.SELTETOR.Docs.Monitoring; 

public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<SELTETORDeviceModelBase> {
    public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
        DisplayName = DocTitles.Monitoring;
    }


    public override int SortingIndex => 0;


    public override bool IsAssociatedWithItem(IAssociableItem item) =>
        item is Pages.DevicePage;
}
