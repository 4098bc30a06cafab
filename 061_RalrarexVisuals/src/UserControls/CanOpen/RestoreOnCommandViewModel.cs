/*
 * Asks the user with a yes/no dialog, then restores the parameter block's defaults, resets the
 * node and reports the outcome as a notification. IsBusy stays true through the restore and the
 * reset, and the base setter also raises CanExecute, so the button stays disabled until both end.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Notifications;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// Restores a block's default values on command, once the user agreed, and resets the node so
    /// that they take effect.
    /// </summary>
    public sealed class RestoreOnCommandViewModel : ParameterBlockStepViewModel
    {
        private readonly INotificationService _notificationService;
        private readonly IWindowManager _windowManager;
        private readonly INmtService _nmtService;

        public RestoreOnCommandViewModel(IParameterBlock parameterBlock, INotificationService notificationService, IWindowManager windowManager,
            INmtService nmtService) : base(parameterBlock, "Restore")
        {
            _notificationService = notificationService;
            _windowManager = windowManager;
            _nmtService = nmtService;
        }

        public override bool CanExecute => !IsBusy;

        public override async Task Execute()
        {
            var question = new DialogViewModel("Restore parameters?",
                $"The device's {Name.ToLowerInvariant()} are set back to their defaults and the device is reset.", DialogSize.Small,
                DefaultButtons.YesAndNo);
            // Anything but Yes, whether No or a dialog closed with a null result, returns here
            // with the block and the node untouched.
            if (await _windowManager.ShowDialogAsync(question) != true)
            {
                return;
            }

            IsBusy = true;
            try
            {
                await ParameterBlock.Restore();
                // The node is reset only after Restore completed without throwing; a failure in
                // either call lands in the catch and is shown as an error, not rethrown.
                _nmtService.ResetNode();
                _notificationService.NotifySuccess("Parameters restored", $"{Name} set back to their defaults.");
            }
            catch (Exception e)
            {
                _notificationService.NotifyError("Parameters not restored", $"{Name}: {e.Message}");
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
