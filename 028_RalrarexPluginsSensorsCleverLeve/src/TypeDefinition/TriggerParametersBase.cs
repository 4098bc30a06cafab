/*
 * Base for per-switch trigger parameter sets: the constructor stores the device model, fixes a
 * display name for the chosen switch and lets a subclass build its parameters, with helpers that
 * wrap parameters in text box or combo box view models.
 */
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition
{
    public abstract class TriggerParametersBase
    {
        public string SwitchName { get; private set; }

        protected readonly DeviceModelBase DeviceModel;

        protected TriggerParametersBase(Switches switchType, DeviceModelBase deviceModel)
        {
            // Assigned before Initialize so SetParameters overrides can already read DeviceModel.
            DeviceModel = deviceModel;

            // SetParameters runs here, before any derived constructor body, so overrides must not
            // rely on fields that the subclass constructor sets.
            Initialize(switchType);
        }

        protected DeviceGroupTextAndTextBoxViewModel CreateDeviceGroupTextAndTextBoxVm(IDeviceParameter parameter)
        {
            // A parameter that is not an ILongParameter is passed on as null by the as-cast.
            return new DeviceGroupTextAndTextBoxViewModel(parameter as ILongParameter);
        }

        protected DeviceGroupComboBoxViewModel CreateDeviceGroupComboBoxVm(ILongParameter parameter)
        {
            return new DeviceGroupComboBoxViewModel(parameter);
        }

        private void Initialize(Switches switchType)
        {
            SetSwitchName(switchType);

            SetParameters(switchType);
        }

        private void SetSwitchName(Switches switchType)
        {
            // Any value other than Switch1 or Switch2 leaves SwitchName null.
            switch (switchType)
            {
                case Switches.Switch1:
                    SwitchName = "Switch 1";
                    break;
                case Switches.Switch2:
                    SwitchName = "Switch 2";
                    break;
            }
        }

        protected abstract void SetParameters(Switches switchType);
    }
}
