/*
 * Defines the monitoring tab container for PP20x devices, titled from DocTitles.Monitoring. It
 * sorts first with index 0 and attaches to any DevicePage item.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PP20x.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.PP20x.Docs.Monitoring;

public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<PP20xDeviceModelBase>
{
    public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.Monitoring;
    }
    /// <summary>
    /// Index 0 places monitoring before the parametrization tab, which uses 1.
    /// </summary>
    public override int SortingIndex => 0;
    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is DevicePage;
    }
}
