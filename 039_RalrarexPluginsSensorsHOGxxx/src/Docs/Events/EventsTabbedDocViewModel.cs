/*
 * Defines the Events tab for HOGxxxDeviceModelBase devices, sorted at index 3. It is offered under
 * a DevicePage only when the device model looked up for the sensor exposes both an
 * IEventLogParameter and an IEventHistogramParameter.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Plugins.Sensors.HOGxxx.Pages;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Events {
    public class EventsTabbedDocViewModel : TabbedDeviceDocViewModelBase<HOGxxxDeviceModelBase>, IDependOnItemAndModel {
        /// <summary>
        /// Kept so that IsAssociatedWithItemAndModel can look up the device model for a sensor; the
        /// same manager is also handed to the base constructor.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;

        public EventsTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager) {
            _deviceModelManager = deviceModelManager;
            DisplayName = DocTitles.Events;
        }

        public override int SortingIndex {
            get { return 3; }
        }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel) {
            // The model must be the concrete SdlSensor class; any other object, including null,
            // makes the check return false at once.
            var sensor = itemModel as SdlSensor;

            if (sensor == null) {
                return false;
            }

            var deviceModel = _deviceModelManager.GetDeviceModelFor(sensor);
            if (deviceModel == null) {
                return false;
            }

            // All three conditions must hold, so a DevicePage whose model has the event log
            // parameter but no histogram parameter gets no Events tab.
            return (item is DevicePage) &&
                   deviceModel.HasParameter<IEventLogParameter>() &&
                   deviceModel.HasParameter<IEventHistogramParameter>();
        }
    }
}
