/*
 * Defines the Switches tab inside Parametrization, offered for sensors reporting more than one
 * switch. Unlike its monitoring counterpart, it is typed to HOGxxxDeviceModel0x9999 and tests the
 * model against the ISdlSensor interface rather than the SdlSensor class.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Visuals.SensorPlugin.Docs;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.Parametrization.SubDocs.SwitchingSignalChannels {
    public sealed class SscsParametrizationTabbedDocViewModel : TabbedDeviceDocViewModelBase<HOGxxxDeviceModel0x9999>, IDependOnItemAndModel {
        public SscsParametrizationTabbedDocViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager) {
            DisplayName = DocTitles.Switches;
        }

        public override int SortingIndex {
            get { return 4; }
        }

        public bool IsAssociatedWithItemAndModel(IAssociableItem item, object itemModel) {
            var sensor = itemModel as ISdlSensor;

            if (sensor == null) {
                return false;
            }

            // The parent must be a ParametrizationTabbedDocViewModel. After that, a missing
            // SDL_DID_NO_OF_SWITCHES variable gives false, a value of 2 gives true, and a value of
            // 1 gives false.
            if (!(item is ParametrizationTabbedDocViewModel)) {
                return false;
            }

            var variable = sensor.GetVariable<IUIntegerSensorVariable>("SDL_DID_NO_OF_SWITCHES");

            if (variable == null) {
                return false;
            }

            var value = variable.Value;

            return value > 1;
        }
    }
}
