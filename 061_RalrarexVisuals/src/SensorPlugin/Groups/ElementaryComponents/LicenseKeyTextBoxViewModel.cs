/*
 * A license key text box for a device feature. VerifyAndUploadKey reads the typed key and checks
 * it against the device's serial number. Only a valid key asks the licensed feature to enable
 * itself; the license-enabled parameter is then refreshed and a dialog reports the outcome. The
 * serial number, feature and enable parameter all come from the setup object, and the base text
 * box is built from its input-limiting parameter.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    public class LicenseKeyTextBoxViewModel : DeviceGroupTextBoxViewModel
    {
        private readonly IHaveLicensedFeature _licensedFeature;
        private readonly IDeviceParameter _licenseEnabledParam;
        private readonly ISerialNumberParameter _serialNumberParam;
        private readonly IWindowManager _windowManager;

        public LicenseKeyTextBoxViewModel(
            LicenseKeyGroupSetupObject setupObject,
            IWindowManager windowManager)
            : base(setupObject.InputLimitingParameter)
        {
            _serialNumberParam = setupObject.SerialNumberParam;
            _licensedFeature = setupObject.LicensedFeature;
            _licenseEnabledParam = setupObject.LicsenseEnableParameter;
            _windowManager = windowManager;
        }

        public void VerifyAndUploadKey()
        {
            // Does nothing unless the value box is a string box, because the key text is read from
            // its edit box.
            if (ValueBoxVm is not StringBoxViewModel textBox)
            {
                return;
            }

            var licenseKey = textBox.EditBoxVm.DisplayedText;
            // The serial number parameter's long value is cast to uint before validation, keeping
            // its low 32 bits.
            uint serialNumber = (uint)_serialNumberParam.Value;

            var validMessage = new DialogViewModel(
                "License validation",
                "The licensed feature is now enabled on this device.",
                DialogSize.Small,
                DefaultButtons.Ok);
            var invalidMessage = new DialogViewModel(
                "License validation",
                "License key is incorrect.",
                DialogSize.Small,
                DefaultButtons.Ok);
            // A key that fails validation shows the "incorrect" dialog and returns without
            // touching the feature or the enable parameter.
            if (!FeatureLicenseKeyValidator.Validate(serialNumber, licenseKey))
            {
                _windowManager.ShowDialogAsync(invalidMessage);
                return;
            }

            var successfullyEnabled = _licensedFeature.EnableLicense();
            // The enable parameter is refreshed whatever EnableLicense returned, so it shows the
            // device's current state.
            _licenseEnabledParam.ForceUpdate();
            // A failed enable shows the same "incorrect" dialog as a bad key. The dialog task is
            // not awaited, so the method returns before the user closes it.
            _windowManager.ShowDialogAsync(successfullyEnabled ? validMessage : invalidMessage);
        }
    }
}
