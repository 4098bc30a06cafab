/*
 * Defines the top-level Monitoring tab for an OE40 device page. Monitoring sub-documents attach
 * beneath it by matching on this type in their IsAssociatedWithItem checks.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OE40.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.OE40.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Monitoring
{
    public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<OE40DeviceModelBase>
    {
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Monitoring;
        }

        /// <summary>
        /// Zero places this tab before Parametrization (1) and condition monitoring (3).
        /// </summary>
        public override int SortingIndex => 0;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }
    }
}
