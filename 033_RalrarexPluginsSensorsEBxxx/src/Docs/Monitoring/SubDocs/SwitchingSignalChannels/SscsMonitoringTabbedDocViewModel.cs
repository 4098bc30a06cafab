/*
 * Defines the switching-signal-channels tab, placed under the monitoring tab at sort index 3. The
 * Ssc1 to Ssc3 monitoring sub-docs attach to it, and it checks only the parent type, with no
 * device-model addition.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels;

public sealed class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<EBxxxDeviceModelBase>
{
    public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }

    public override int SortingIndex => 3;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is MonitoringTabbedDocViewModel;
    }
}
