/*
 * Top-level Monitoring tab document for the PF20x device, attached to any DevicePage. Its
 * SortingIndex of 0 places it ahead of the Parametrization tab, which attaches to the same page
 * with index 1.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.PF20x.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PF20x.Docs.Monitoring
{
    public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<IPF20xDeviceModel>
    {
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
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
