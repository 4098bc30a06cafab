/*
 * Defines the Switches tab inside Monitoring, shown only for sensors reporting more than one
 * switch. The Ssc1, Ssc2 and Ssc3 monitoring sub-documents attach beneath it, while a one-switch
 * sensor gets SingleSscMonitoringDocViewModel instead.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Monitoring.SubDocs.SwitchingSignalChannels {
    public sealed class SscsMonitoringTabbedDocViewModel : TabbedDeviceDocViewModelBase<HOGxxxDeviceModelBase>, IDependOnItemAndModel {
        public SscsMonitoringTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager) {
            DisplayName = DocTitles.Switches;
        }

        public override int SortingIndex {
            get { return 3; }
        }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel) {
            var sensor = itemModel as SdlSensor;

            if (sensor == null) {
                return false;
            }

            // The variable is read before the parent check, but its value only matters when the
            // item is a MonitoringTabbedDocViewModel; any other item returns false.
            var numberOfSwitchesVariable = sensor.GetVariable<IUIntegerSensorVariable>("SDL_DID_NO_OF_SWITCHES");

            if ((item is MonitoringTabbedDocViewModel)) {
                if (numberOfSwitchesVariable == null) {
                    return false;
                }

                var value = numberOfSwitchesVariable.Value;

                // A count of 2 or 3 passes, while 1 or 0 fails; a missing variable has already
                // failed above.
                return (value > 1);
            }

            return false;
        }
    }
}
