/*
 * Defines the top-level monitoring tab for PLPxx device models. It associates only with a
 * DevicePage, and the monitoring sub-docs in this plugin sit beneath it by testing for this type
 * in their own IsAssociatedWithItem.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Monitoring
{
    public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<PLPxxDeviceModelBase>
{
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Monitoring;
        }

        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }
    }
}
