/*
 * Defines the top-level Parametrization tab for DFON devices. It takes its title from DocTitles
 * and attaches only to a DevicePage, and the parametrization sub-docs attach beneath it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.DFON.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.DFON.Docs.Parametrization
{
    public sealed class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<DfonDeviceModelBase>
    {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) 
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        /// <summary>
        /// Sort key among the device tabs; Monitoring returns 0.
        /// </summary>
        public override int SortingIndex => 1;
        public override bool IsAssociatedWithItem(Ralrarex.Common.PluginInterfaces.IAssociableItem item)
        {
            return item is DevicePage;
        }
    }
}
