/*
 * Right-pane group that shows a slider with a text field for the analog process data out signal.
 * It appears only for parametrization or diagnosis documents whose item maps to an
 * AxMultiDeviceModelAoBase model, and the slider is added only when that model has the signal.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Plugins.Sensors.AxMulti.Base;
using Ralrarex.Plugins.Sensors.AxMulti.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
namespace Ralrarex.Plugins.Sensors.AxMulti.Groups.RightPane;

    public class AnalogUiOutDataGroupViewModel : DeviceGroupBaseViewModel<AxMultiDeviceModelBase> {
        /// <summary>
        /// Stored so association can look up the model of the item being asked about.
        /// </summary>
        private readonly IDeviceModelManager _deviceModelManager;

        public AnalogUiOutDataGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager) {
            _deviceModelManager = deviceModelManager;
        }

        public override string DisplayName => GroupTitles.ProcessDataOut;
        public override int SortingIndex => 0;
        /// <summary>
        /// Places the group on the alternative pane instead of the main one.
        /// </summary>
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer? item, IDocViewModel? doc) {
            bool isAssociatedWithDoc = doc is ParametrizationDocViewModel or DiagnosisDocViewModel;
            if (!isAssociatedWithDoc) {
                return false;
            }

            // A null item or an item that is not an IO-Link sensor gives a null sensor, so the
            // method returns false.
            IIoLinkSensor? sensor = item?.ItemModel as IIoLinkSensor;
            // Example: a parametrization document with an IO-Link sensor whose model is an
            // AxMultiDeviceModelAoBase returns true; the same sensor with any other model type
            // returns false.
            if (sensor is not null && _deviceModelManager.GetDeviceModelFor(sensor) is AxMultiDeviceModelAoBase) {
                return true;
            }

            return false;
        }

        protected override void InitializeDeviceGroupComponents() {
            // Without the signal the group is left with no components.
            if (DeviceModel.HasSignal<IAnalogUiNumericPdoSignal>()) {
                AddComponent(
                    new DeviceGroupTextAndSliderWithTextViewModel(
                        DeviceModel.GetSignal<IAnalogUiNumericPdoSignal>()));
            }
        }
    }
