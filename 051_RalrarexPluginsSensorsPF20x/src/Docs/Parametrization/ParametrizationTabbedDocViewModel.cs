/*
 * Top-level Parametrization tab document for the PF20x device, attached to any DevicePage. Its
 * SortingIndex of 1 places it right after the Monitoring tab, which shares the same page with
 * index 0.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.PF20x.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.PF20x.Docs.Parametrization
{
    public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<IPF20xDeviceModel>
    {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
            DisplayName = DocTitles.Parametrization;
        }

        public override int SortingIndex => 1;

        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is DevicePage;
        }
    }
}
