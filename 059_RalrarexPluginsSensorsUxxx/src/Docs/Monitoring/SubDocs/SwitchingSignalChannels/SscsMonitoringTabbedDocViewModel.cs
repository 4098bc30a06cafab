/*
 * Switching signal channels tab, associated with the monitoring tab whenever that tab is the item,
 * whatever the device model. It is titled from DocTitles and sorts at index 1, ahead of the
 * input/output tab at index 2.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels;

public class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<UxxxDeviceModelBase>
{
    public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) => DisplayName = DocTitles.SwitchingSignalChannels;

    public override int SortingIndex => 1;


    public override bool IsAssociatedWithItem(IAssociableItem item) => item is MonitoringTabbedDocViewModel;
}
