/*
 * Top-level tabbed container for monitoring documents, shown for a DevicePage under the Monitoring
 * title and sorted first at index 0. ChannelMonitoringTabbedDocViewModel attaches beneath it by
 * testing for this type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.AxMvp.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.AxMvp.Docs.Monitoring
{
    public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<AxMvpDeviceModelBase>
    {
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Monitoring;
        }

        public override int SortingIndex { get; } = 0;

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is DevicePage;
    }
}
