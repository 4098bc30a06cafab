/*
 * Defines the top-level parametrization tab for PLPxx device models. Like the monitoring tab, it
 * associates only with a DevicePage, and the parametrization sub-docs hang under it by checking
 * for this type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.PLPxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization
{
    public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<PLPxxDeviceModelBase>
{
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        /// <summary>
        /// Set to 1, one above the monitoring tab's 0.
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }
    }
}
