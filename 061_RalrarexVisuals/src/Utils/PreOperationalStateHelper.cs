/*
 * Asks the user, on the UI thread, whether to switch a device's NMT service to the pre-operational
 * state when it is not already in it, and requests the switch on Yes. A service must be given
 * through AssignService first. Without one, the state counts as not pre-operational, the dialog
 * still appears, and a Yes changes nothing. The owner passed to the constructor, either
 * IDeactivate or INotifyDisposed, is handed to the window manager so the dialog closes together
 * with it.
 */
using Caliburn.Micro;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Nito.AsyncEx;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Visuals.Utils
{
    public class PreOperationalStateHelper
    {
        private readonly IDeactivate _deactivate;
        private readonly INotifyDisposed _notifyDisposed;
        private readonly IWindowManager _windowManager;
        /// <summary>
        /// Stays null until AssignService is called, and can be replaced at any time.
        /// </summary>
        private INmtService _nmtService;

        /// <summary>
        /// Each constructor sets only one of the two owner fields; the other stays null.
        /// </summary>
        public PreOperationalStateHelper(IDeactivate deactivate, IWindowManager windowManager)
        {
            _deactivate = deactivate;
            _windowManager = windowManager;
        }

        public PreOperationalStateHelper(INotifyDisposed notifyDisposed, IWindowManager windowManager)
        {
            _notifyDisposed = notifyDisposed;
            _windowManager = windowManager;
        }

        public void AssignService(INmtService nmtService)
        {
            _nmtService = nmtService;
        }

        /// <summary>
        /// Does nothing when the service already reports PreOperational; otherwise it shows the
        /// question dialog.
        /// </summary>
        public void ShowPreOperationlDialogIfRequired()
        {
            if (!IsPreOperationalStateEnabled())
            {
                ShowEnterPreOperationalDialog();
            }
        }

        public bool IsPreOperationalStateEnabled()
        {
            // A missing service reads as false rather than as an error.
            return _nmtService != null && _nmtService.NmtState == NmtState.PreOperational;
        }

        private void ShowEnterPreOperationalDialog()
        {
            // The dialog is built and shown inside the UI-thread callback. AsyncContext.Run blocks
            // there until the asynchronous dialog call completes, so Result is read only after the
            // dialog has finished.
            Execute.OnUIThread(() =>
            {
                const string title = "Enter pre-operational state?";
                const string msg = "Pre-operational state must be active in order to make changes to the configuration.\n" +
                                   "Note: Setting can only be assigned afterwards.\n\n" +
                                   "Would you like to switch to pre-operational state?";

                var dialogViewModel = new DialogViewModel(title, msg, DialogSize.Small, DefaultButtons.YesAndNo)
                {
                    IsWidthResizeable = true,
                    IsHeightResizeable = true,
                };

                // Which of these two branches runs depends on the constructor that was used.
                if (_notifyDisposed != null)
                {
                    AsyncContext.Run(() => _windowManager.ShowSelfClosingDialogAsync(_notifyDisposed, dialogViewModel));
                }

                if (_deactivate != null)
                {
                    AsyncContext.Run(() => _windowManager.ShowSelfClosingDialogAsync(_deactivate, dialogViewModel));
                }

                // Only true triggers the switch; any other result leaves the NMT state as it is.
                if (dialogViewModel.Result == true)
                {
                    ChangeToPreOperationalStateIfNecessary();
                }
            });
        }

        private void ChangeToPreOperationalStateIfNecessary()
        {
            // The state is checked again here because the dialog ran in between.
            if (!IsPreOperationalStateEnabled())
            {
                _nmtService?.EnterPreOperational();
            }
        }
    }
}
