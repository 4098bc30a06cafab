/*
 * Stores the parameter block in the device on command and reports success, or the exception's
 * message, as a notification; the exception is not rethrown.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Notifications;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// Stores a block on command and tells whether the device did.
    /// </summary>
    public sealed class StoreOnCommandViewModel : ParameterBlockStepViewModel
    {
        private readonly INotificationService _notificationService;

        public StoreOnCommandViewModel(IParameterBlock parameterBlock, INotificationService notificationService) : base(parameterBlock, "Store")
        {
            _notificationService = notificationService;
        }

        public override bool CanExecute => !IsBusy;

        public override async Task Execute()
        {
            // The IsBusy setter also raises CanExecute, so the button is disabled while the store
            // runs.
            IsBusy = true;
            try
            {
                await ParameterBlock.Store();
                _notificationService.NotifySuccess("Parameters stored", $"{Name} stored in the device.");
            }
            catch (Exception e)
            {
                _notificationService.NotifyError("Parameters not stored", $"{Name}: {e.Message}");
            }
            finally
            {
                // Cleared in finally so the button comes back after a failed store as well.
                IsBusy = false;
            }
        }
    }
}
