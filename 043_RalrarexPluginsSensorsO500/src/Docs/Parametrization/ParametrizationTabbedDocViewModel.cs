/*
 * Defines the tabbed parametrization document for O500 device models, attached to a DevicePage
 * with sorting index 1, between monitoring (0) and diagnosis (2). The switching signal channels
 * and save-and-restore documents name it as their parent.
 */
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.O500.Docs.Parametrization
{
    public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<O500DeviceModelBase>
    {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is Pages.DevicePage;
        }
    }
}
