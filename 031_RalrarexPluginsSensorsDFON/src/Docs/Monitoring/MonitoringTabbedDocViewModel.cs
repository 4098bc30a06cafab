/*
 * Defines the top-level Monitoring tab for DFON devices. It takes its title from DocTitles and
 * attaches only to a DevicePage. The monitoring sub-docs then attach to this tab rather than to
 * the page.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.DFON.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.DFON.Docs.Monitoring
{
    public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<DfonDeviceModelBase>
    {
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : 
            base(deviceModelManager)
        {
            DisplayName = DocTitles.Monitoring;
        }

        /// <summary>
        /// Sort key among the device tabs; the Parametrization tab returns 1.
        /// </summary>
        public override int SortingIndex => 0;
        public override bool IsAssociatedWithItem(Ralrarex.Common.PluginInterfaces.IAssociableItem item)
        {
            return item is DevicePage;
        }
    }
}
