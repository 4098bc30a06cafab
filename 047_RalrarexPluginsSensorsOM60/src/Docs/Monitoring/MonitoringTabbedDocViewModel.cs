/*
 * Top-level monitoring tab: a tabbed document attached to every DevicePage with sorting index 0,
 * whose title is set once in the constructor. SscsMonitoringTabbedDocViewModel nests under it by
 * testing for this exact type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.OM60.Pages;

namespace Ralrarex.Plugins.Sensors.OM60.Docs.Monitoring;

public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<OM60DeviceModelBase>
{
    public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
            DisplayName = DocTitles.Monitoring;
    }
        
    public override int SortingIndex => 0;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }
}
