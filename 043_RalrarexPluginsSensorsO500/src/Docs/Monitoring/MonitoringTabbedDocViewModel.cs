/*
 * Defines the tabbed monitoring document for O500 device models, attached to a DevicePage. Its
 * sorting index 0 is lower than those of the parametrization (1) and diagnosis (2) documents on
 * the same page.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Monitoring
{
    public class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<O500DeviceModelBase>
    {
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Monitoring;
        }

        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is Pages.DevicePage;
        }
    }
}
