/*
 * Switching signal channels tab, attached to the Monitoring tabbed doc with sort index 0, under
 * which the channel monitoring docs are placed.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OTxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels;

public sealed class
    SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<OTxxxDeviceModelBase>
{
    public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
        : base(deviceModelManager) => DisplayName = DocTitles.SwitchingSignalChannels;

    public override int SortingIndex => 0;

    /// <summary>
    /// Unlike the Input/Output tab, no device model check is made, so the tab appears for every
    /// device.
    /// </summary>
    public override bool IsAssociatedWithItem(IAssociableItem item)
        => item is MonitoringTabbedDocViewModel;
}
