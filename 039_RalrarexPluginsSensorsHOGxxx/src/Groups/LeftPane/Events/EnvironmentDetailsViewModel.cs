/*
 * Holds the application-environment detail values of one event as strings that a view can bind to.
 * The constructor passes the details object to SetupEnvironmentCategory, which converts each of
 * its nine members with ToString and assigns the result to the matching property. Each setter goes
 * through Caliburn.Micro's Set, so a change raises property-change notification. A null details
 * object leaves every property null.
 */
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.StatusCode;
using Caliburn.Micro;
#pragma warning disable CLSCompliant

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events
{
    public class EnvironmentDetailsViewModel : Screen
    {
        #region private fields

        private string _overloadHtl;

        private string _overloadLd3;

        private string _overloadSw;

        private string _overvoltageEnc;

        private string _overvoltageHtl;

        private string _overvoltageSw;

        private string _runout;

        private string _shock;

        private string _vibrationOverload;

        #endregion

        #region Constructors

        /// <summary>
        /// EventDetailsGroupViewModel creates a new instance for each environment event it shows
        /// rather than updating an old one, so no values carry over from a previous event.
        /// </summary>
        public EnvironmentDetailsViewModel(ApplicationEnvironmentCategoryDetails environmentDetails)
        {
            SetupEnvironmentCategory(environmentDetails);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Filled from the details member named OverloadLD03; the property name drops the zero.
        /// </summary>
        public string OverloadLD3
        {
            get => _overloadLd3;
            set => Set(ref _overloadLd3, value);
        }

        public string OverloadHTL
        {
            get => _overloadHtl;
            set => Set(ref _overloadHtl, value);
        }

        public string OverloadSW
        {
            get => _overloadSw;
            set => Set(ref _overloadSw, value);
        }

        public string OvervoltageHTL
        {
            get => _overvoltageHtl;
            set => Set(ref _overvoltageHtl, value);
        }

        public string OvervoltageSW
        {
            get => _overvoltageSw;
            set => Set(ref _overvoltageSw, value);
        }

        public string Shock
        {
            get => _shock;
            set => Set(ref _shock, value);
        }

        public string VibrationOverload
        {
            get => _vibrationOverload;
            set => Set(ref _vibrationOverload, value);
        }

        public string Runout
        {
            get => _runout;
            set => Set(ref _runout, value);
        }

        public string OvervoltageEnc
        {
            get => _overvoltageEnc;
            set => Set(ref _overvoltageEnc, value);
        }

        #endregion

        #region private Methods

        private void SetupEnvironmentCategory(ApplicationEnvironmentCategoryDetails environmentDetails)
        {
            // The caller gets this object through an "as" cast, so a detail object of another type
            // arrives here as null. Returning early leaves all nine strings null and the bound
            // fields empty.
            if (environmentDetails == null) return;

            // Each line is independent of the others, so their order does not matter. Every source
            // member goes through ToString, so the view shows that text as it is.
            OverloadLD3 = environmentDetails.OverloadLD03.ToString();
            OverloadHTL = environmentDetails.OverloadHTL.ToString();
            OverloadSW = environmentDetails.OverloadSW.ToString();
            OvervoltageEnc = environmentDetails.OvervoltageEnc.ToString();
            OvervoltageHTL = environmentDetails.OvervoltageHTL.ToString();
            OvervoltageSW = environmentDetails.OvervoltageSW.ToString();
            Shock = environmentDetails.Shock.ToString();
            VibrationOverload = environmentDetails.VibrationOverload.ToString();
            Runout = environmentDetails.Runout.ToString();
        }

        #endregion
    }
}
