/*
 * Tab grouping the switching signal channel documents under the monitoring document. Its sorting
 * index of 0 is lower than the input/output tab's 1. It associates with any
 * MonitoringTabbedDocViewModel, with no device capability check.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;
// ReSharper disable ArrangeObjectCreationWhenTypeEvident

namespace Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs.SwitchingSignalChannels;

public sealed class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<O200DeviceModelBase>
{
    public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
    {
        DisplayName = DocTitles.SwitchingSignalChannels;
    }

    public override int SortingIndex => 0;

    public override bool IsAssociatedWithItem(IAssociableItem item)
    {
        return item is MonitoringTabbedDocViewModel;
    }
}
