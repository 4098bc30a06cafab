/*
 * Tabbed document view model for EBxxx device models, shown under the DocTitles.Monitoring title
 * with sort key 0.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring
{
    public class MonitoringTabbedDocViewModel
        : TabbedDeviceDocViewModelBase<EBxxxDeviceModelBase>
    {
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Monitoring;
        }

        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // A pattern test, so null or any item other than a DevicePage returns false.
            return item is Pages.DevicePage;
        }
    }
}
