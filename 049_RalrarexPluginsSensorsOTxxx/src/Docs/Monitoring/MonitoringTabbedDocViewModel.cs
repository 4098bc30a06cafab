/*
 * Top-level tabbed Monitoring container for any DevicePage, sorted first with index 0. The
 * monitoring tabs and sub-docs in this program attach beneath it.
 */
using Ralrarex.Plugins.Sensors.OTxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring;

public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<OTxxxDeviceModelBase>
{
    public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager)
    {
        DisplayName = DocTitles.Monitoring;
    }

    public override int SortingIndex => 0;

    public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
}
