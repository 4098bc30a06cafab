/*
 * Defines the top-level parametrization tab for a Uxxx device model. It takes its title from
 * DocTitles and sorts at index 1, and it attaches to a device page so other documents can attach
 * beneath it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization
{
    public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<UxxxDeviceModelBase>
    {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        public override int SortingIndex => 1;

        /// <summary>
        /// Any item other than a DevicePage returns false.
        /// </summary>
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }
    }
}
