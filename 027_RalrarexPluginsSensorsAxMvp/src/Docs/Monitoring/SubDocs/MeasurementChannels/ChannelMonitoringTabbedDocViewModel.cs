/*
 * Nested tabbed container inside the monitoring tab that associates only with a
 * MonitoringTabbedDocViewModel and takes its title from DocTitles.Temperature. It sets no
 * SortingIndex, so the base class value applies.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring.SubDocs.MeasurementChannels
{
    public sealed class ChannelMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<AxMvpDeviceModelBase>
    {
        public ChannelMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Temperature;
        }

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is MonitoringTabbedDocViewModel;
    }
}
