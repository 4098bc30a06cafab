/*
 * Nested tab that groups the switching-signal-channel monitoring documents inside the monitoring
 * tab, in second position.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.Attributes;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring.SubDocs.SSC
{
    [DocumentPane(ContentArea.NestedTabbedDocPane)]
    public sealed class SscMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<PxxxDeviceModelBase>
    {
        public SscMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.SwitchingSignalChannels;
        }

        public override int SortingIndex => 2;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The parent is the monitoring tab document, not a page.
            return item is MonitoringTabbedDocViewModel;
        }
    }
}
