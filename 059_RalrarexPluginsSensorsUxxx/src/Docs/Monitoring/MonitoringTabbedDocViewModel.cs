/*
 * Defines the top-level monitoring tab for Uxxx device models. It takes its title from
 * DocTitles.Monitoring, sorts first at index 0, and is associated only with DevicePage items;
 * several monitoring sub-documents test for this type as their parent.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring;

public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<UxxxDeviceModelBase>
{
    public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) => DisplayName = DocTitles.Monitoring;

    public override int SortingIndex => 0;


    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
}
