/*
 * Defines the Monitoring tab for HOGxxxDeviceModelBase devices, shown under every DevicePage and
 * sorted first with index 0; the monitoring sub-documents test for this type to place themselves
 * beneath it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Monitoring {
    public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<HOGxxxDeviceModelBase> {
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
            DisplayName = DocTitles.Monitoring;
        }

        public override int SortingIndex {
            get { return 0; }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item) {
            return (item is DevicePage);
        }
    }
}
