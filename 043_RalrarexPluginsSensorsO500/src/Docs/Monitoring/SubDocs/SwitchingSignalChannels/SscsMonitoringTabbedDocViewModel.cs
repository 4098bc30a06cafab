/*
 * Defines the switching signal channels tab container inside monitoring. It associates only with a
 * MonitoringTabbedDocViewModel, not with a page, so it nests one level below the monitoring tab
 * document, with index 0 among that parent's sub-documents.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Monitoring.SubDocs.SwitchingSignalChannels
{
    public sealed class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<O500DeviceModelBase>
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
}
