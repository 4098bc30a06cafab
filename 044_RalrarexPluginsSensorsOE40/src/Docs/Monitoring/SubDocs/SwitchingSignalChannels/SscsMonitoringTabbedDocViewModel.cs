/*
 * Defines the Switching Signal Channels tab that sits inside the Monitoring tab rather than on the
 * device page itself. The per-channel monitoring documents for channels 1 and 2 hang beneath it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OE40.Docs.Monitoring.SubDocs.SwitchingSignalChannels.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Monitoring.SubDocs.SwitchingSignalChannels
{
    public sealed class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<OE40DeviceModelBase>
    {
        public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.SwitchingSignalChannels;
        }

        /// <summary>
        /// Zero is compared against other children of the Monitoring tab, not against the top-level
        /// tabs.
        /// </summary>
        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Matching the parent tab's type is what nests this document under Monitoring.
            return item is MonitoringTabbedDocViewModel;
        }
    }
}
