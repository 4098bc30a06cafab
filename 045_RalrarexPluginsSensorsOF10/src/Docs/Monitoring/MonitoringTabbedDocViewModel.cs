/*
 * Top-level monitoring tab container for the OF10 device model: it is shown for device pages and
 * carries sorting index 0. Its only own settings are the title and that index.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OF10.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.OF10.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.OF10.Docs.Monitoring
{
    public sealed class MonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<OF10DeviceModelBase>
    {
        /// <inheritdoc />
        public MonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Monitoring;
        }

        public override int SortingIndex => 0;

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // The `is` test also accepts DevicePage subclasses and returns false for null.
            return item is DevicePage;
        }
    }
}
