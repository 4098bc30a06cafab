/*
 * Holds the three info-category details of one event (external boot, USB boot and parameter
 * operation) as bindable strings. The constructor fills them once from an InfoCategoryDetails
 * through ToString. A null details object leaves all three null.
 */
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;
using Caliburn.Micro;
#pragma warning disable CLSCompliant

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events
{
    public class InfoDetailsViewModel : Screen
    {
        #region private fields

        private string _externalBoot;

        private string _parameterOperation;

        private string _usbBoot;

        #endregion

        #region Constructors

        public InfoDetailsViewModel(InfoCategoryDetails infoDetails)
        {
            SetupInfoCategory(infoDetails);
        }

        #endregion

        #region Properties

        public string ExternalBoot
        {
            get => _externalBoot;
            set => Set(ref _externalBoot, value);
        }

        public string UsbBoot
        {
            get => _usbBoot;
            set => Set(ref _usbBoot, value);
        }

        public string ParameterOperation
        {
            get => _parameterOperation;
            set => Set(ref _parameterOperation, value);
        }

        #endregion

        #region private Methods


        private void SetupInfoCategory(InfoCategoryDetails infoDetails)
        {
            // Null arrives here when the shown event's detail object is not an
            // InfoCategoryDetails, because the caller uses an "as" cast. The view then shows empty
            // fields.
            if (infoDetails == null) return;
            ExternalBoot = infoDetails.ExternalBoot.ToString();
            // Filled from the member named USBBoot; the property is spelled UsbBoot.
            UsbBoot = infoDetails.USBBoot.ToString();
            ParameterOperation = infoDetails.ParameterOperation.ToString();
        }
        #endregion
    }
}
