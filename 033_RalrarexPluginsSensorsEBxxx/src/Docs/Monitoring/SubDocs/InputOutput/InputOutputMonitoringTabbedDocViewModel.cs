/*
 * Tab container titled InputOutput inside monitoring, sorted at index 2, that attaches only
 * beneath the monitoring tabbed doc and holds the per-output monitoring docs.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.SensorPlugin.Docs;
using DocTitles = Ralrarex.Visuals.SensorPlugin.Docs.DocTitles;

namespace Ralrarex.Plugins.Sensors.EBxxx.Docs.Monitoring.SubDocs.InputOutput
{
    public sealed class InputOutputMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<EBxxxDeviceModelBase>
    {
        public InputOutputMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.InputOutput;
        }

        public override int SortingIndex => 2;

        /// <summary>
        /// Any other parent item yields false, so this tab appears under monitoring only.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is MonitoringTabbedDocViewModel;
        }
    }
}
