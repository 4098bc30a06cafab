/*
 * Document for AxMulti device pages that shows a single component with the detailed device status,
 * built from the device's detailed-state parameter.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Plugins.Sensors.AxMulti.Pages;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus;
namespace Ralrarex.Plugins.Sensors.AxMulti.Docs;

    public class DiagnosisDocViewModel : DeviceDocBaseViewModel<AxMultiDeviceModelBase> {
        public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
        }

        /// <summary>
        /// Orders this document after the chart document, which returns 1.
        /// </summary>
        public override int SortingIndex => 3;
        public override string DisplayName => DocTitles.Diagnosis;

        public override bool IsAssociatedWithItem(IAssociableItem? item) {
            return item is DevicePage;
        }

        /// <summary>
        /// Fetches the parameter without a HasParameter check, so the device model must provide it.
        /// </summary>
        protected override void InitializeDeviceDocComponents() {
            AddDeviceDocComponent(
                new DetailedDeviceStatusViewModel(DeviceModel.GetParameter<IDetailedDeviceStateParameter>()));
        }
    }
