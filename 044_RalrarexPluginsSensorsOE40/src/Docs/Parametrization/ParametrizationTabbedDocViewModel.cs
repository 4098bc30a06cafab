/*
 * Defines the top-level Parametrization tab for an OE40 device page. Parametrization sub-documents
 * nest under it by checking for this type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Plugins.Sensors.OE40.Pages;

namespace Ralrarex.Plugins.Sensors.OE40.Docs.Parametrization
{
    public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<OE40DeviceModelBase>
    {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        /// <summary>
        /// One places this tab after Monitoring (0) and before condition monitoring (3).
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            // Tying the tab to DevicePage makes it a sibling of Monitoring and condition
            // monitoring.
            return item is DevicePage;
        }
    }
}
