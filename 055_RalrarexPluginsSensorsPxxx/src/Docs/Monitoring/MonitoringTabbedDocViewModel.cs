/*
 * Top-level tabbed pane that groups the monitoring sub-documents. It appears first on a
 * DevicePage, since SortingIndex is 0.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.Attributes;

namespace Ralrarex.Plugins.Sensors.Pxxx.Docs.Monitoring
{
    [DocumentPane(ContentArea.TabbedDocPane)]
    public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<PxxxDeviceModelBase>
    {
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Monitoring;
        }

        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The settings and SSC monitoring sub-documents pick this tab as their parent through
            // their own IsAssociatedWithItem checks.
            return item is DevicePage;
        }
    }
}
