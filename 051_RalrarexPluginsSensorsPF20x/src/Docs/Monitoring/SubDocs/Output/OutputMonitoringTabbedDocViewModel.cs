/*
 * Output tab nested inside the Monitoring tab. It attaches only to a MonitoringTabbedDocViewModel
 * parent, takes its title from DocTitles.Output and sorts at index 2 among that parent's
 * sub-documents.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PF20x.Docs.Monitoring.SubDocs.Output
{
    public class OutputMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<IPF20xDeviceModel>
    {
        public OutputMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Output;
        }

        public override int SortingIndex => 2;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is MonitoringTabbedDocViewModel;
        }
    }
}
