/*
 * Defines the Monitoring tab document for CleverLevel devices, titled from DocTitles, placed first
 * by sorting index 0, and attached only to items that are DevicePage instances.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring;

public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<CleverLevelDeviceModelBase>
{
    public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.Monitoring;
    }
    

    public override int SortingIndex => 0;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }
}
