/*
 * Tabbed container titled Switches, placed inside MonitoringTabbedDocViewModel with sorting index
 * 0. It supplies the tab level in the monitoring branch under which switch monitoring documents
 * can be grouped, and it adds no components of its own.
 */
using Ralrarex.Common.Attributes;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PADxx.Docs.Monitoring.SubDocs.Switches
{
    [RalrarexItemKey(DocAwareIds.SwitchesMonitoringTabbedDoc)]
    public class SwitchesMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<PADxxDeviceModelBase>
    {
        public SwitchesMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) => DisplayName = DocTitles.Switches;

        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is MonitoringTabbedDocViewModel;
    }
}
