/*
 * Holds the fifteen position-category detail values of one event as bindable strings. The same
 * type serves both Position 0 and Position 1 events, which differ only in the header their parent
 * group shows. The constructor passes the details object to SetupPositionCategory, which converts
 * each member with ToString into a property whose setter raises Caliburn.Micro change
 * notification. A null details object leaves every property null.
 */
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;
using Caliburn.Micro;
#pragma warning disable CLSCompliant

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events
{
    public class PositionDetailsViewModel : Screen
    {
        #region private fields

        private string _analogThreshold;

        private string _bootError;

        private string _digitalThreshold;

        private string _dynamicDisplacement;

        private string _eepromError;

        private string _icpzCurrent;

        private string _interfaceError;

        private string _mtstError;

        private string _multiturnInterfaceError;

        private string _multiturnValueError;

        private string _overTemperature;

        private string _staticDisplacement;

        private string _tooLittleLight;

        private string _tooMuchLight;

        private string _underVoltage;

        #endregion

        #region Constructors

        /// <summary>
        /// EventDetailsGroupViewModel builds a new instance for each position event, so values
        /// never mix between events.
        /// </summary>
        public PositionDetailsViewModel(Position10CategoryDetails positionDetails)
        {
            SetupPositionCategory(positionDetails);
        }

        #endregion

        #region Properties

        public string TooMuchLight
        {
            get => _tooMuchLight;
            set => Set(ref _tooMuchLight, value);
        }

        public string TooLittleLight
        {
            get => _tooLittleLight;
            set => Set(ref _tooLittleLight, value);
        }

        public string BootError
        {
            get => _bootError;
            set => Set(ref _bootError, value);
        }

        public string ICPZCurrent
        {
            get => _icpzCurrent;
            set => Set(ref _icpzCurrent, value);
        }

        public string AnalogThreshold
        {
            get => _analogThreshold;
            set => Set(ref _analogThreshold, value);
        }

        public string DigitalThreshold
        {
            get => _digitalThreshold;
            set => Set(ref _digitalThreshold, value);
        }

        public string MultiturnInterfaceError
        {
            get => _multiturnInterfaceError;
            set => Set(ref _multiturnInterfaceError, value);
        }

        public string MultiturnValueError
        {
            get => _multiturnValueError;
            set => Set(ref _multiturnValueError, value);
        }

        public string MTSTError
        {
            get => _mtstError;
            set => Set(ref _mtstError, value);
        }

        public string EEPROMError
        {
            get => _eepromError;
            set => Set(ref _eepromError, value);
        }

        public string OverTemperature
        {
            get => _overTemperature;
            set => Set(ref _overTemperature, value);
        }

        public string UnderVoltage
        {
            get => _underVoltage;
            set => Set(ref _underVoltage, value);
        }

        public string InterfaceError
        {
            get => _interfaceError;
            set => Set(ref _interfaceError, value);
        }

        public string StaticDisplacement
        {
            get => _staticDisplacement;
            set => Set(ref _staticDisplacement, value);
        }

        public string DynamicDisplacement
        {
            get => _dynamicDisplacement;
            set => Set(ref _dynamicDisplacement, value);
        }

        #endregion


        #region private Methods


        private void SetupPositionCategory(Position10CategoryDetails positionDetails)
        {
            // The caller gets this object through an "as" cast, so a detail object of another type
            // arrives as null. Returning early leaves all fifteen strings null.
            if (positionDetails == null) return;

            TooMuchLight = positionDetails.TooMuchLight.ToString();
            TooLittleLight = positionDetails.TooLittleLight.ToString();
            BootError = positionDetails.BootError.ToString();
            // Several property names are shorter than their sources: ICPZCurrent reads
            // CurrentOnICPZToLow, and the two thresholds read the dynamic analog and digital
            // "check above threshold" members.
            ICPZCurrent = positionDetails.CurrentOnICPZToLow.ToString();
            AnalogThreshold = positionDetails.DynamicAnalogCheckAboveThreshold.ToString();
            DigitalThreshold = positionDetails.DynamicDigitalCheckAboveThreshold.ToString();
            MultiturnInterfaceError = positionDetails.MultiturnInterfaceError.ToString();
            MultiturnValueError = positionDetails.MultiturnValueError.ToString();
            // MTSTError is filled from MTSTSyncError and EEPROMError from EEPROMCRCError; when
            // binding, use the property names, not the source names.
            MTSTError = positionDetails.MTSTSyncError.ToString();
            EEPROMError = positionDetails.EEPROMCRCError.ToString();
            // Overtemperature in the source becomes OverTemperature here, with a capital T.
            OverTemperature = positionDetails.Overtemperature.ToString();
            UnderVoltage = positionDetails.UnderVoltage.ToString();
            InterfaceError = positionDetails.InterfaceError.ToString();
            StaticDisplacement = positionDetails.StaticDisplacement.ToString();
            // Each assignment is independent, so their order has no effect.
            DynamicDisplacement = positionDetails.DynamicDisplacement.ToString();

        }

        #endregion
    }
}
