/*
 * Defines the Parametrization tab for HOGxxxDeviceModelBase devices, shown under every DevicePage
 * with sort index 1, between Monitoring at 0 and Events at 3.
 * SscsParametrizationTabbedDocViewModel attaches beneath it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.HOGxxx.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Parametrization {
    public class ParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<HOGxxxDeviceModelBase> {
        public ParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager) {
            DisplayName = DocTitles.Parametrization;
        }

        public override int SortingIndex {
            get { return 1; }
        }

        public override bool IsAssociatedWithItem(IAssociableItem item) {
            return (item is DevicePage);
        }
    }
}
