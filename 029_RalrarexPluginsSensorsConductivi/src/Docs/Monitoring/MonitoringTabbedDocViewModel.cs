/*
 * Defines the top-level tabbed monitoring document for a conductivity device model, titled from
 * DocTitles.Monitoring and attached to any DevicePage. The four monitoring sub-docs name this type
 * as their item, so it is their parent container.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Conductivity.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring;

public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<ConductivityDeviceModelBase>
{

    public MonitoringTabbedDocViewModel( IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
       DisplayName = DocTitles.Monitoring;
    }

    /// <summary>
    /// Index 0, the lowest of the three docs that attach to DevicePage (0, 1, 2).
    /// </summary>
    public override int SortingIndex => 0;
    public override bool IsAssociatedWithItem(IAssociableItem? item)
    {
        return item is DevicePage;
    }
}
