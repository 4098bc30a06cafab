/*
 * Screen view model for entering an activation key for an account. It exposes a header whose close
 * callback closes the screen, a request-key command and guard methods that Caliburn.Micro pairs
 * with same-named actions by its Can prefix convention. Going back or cancelling publishes the
 * nested CloseEvent through the shared event aggregator on the UI thread.
 */
using System;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Services.Registration;
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels
{
    public class ActivationScreenViewModel : Screen
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IRegistrationService _registrationService;
        private string _accountName;
        public ActivationScreenViewModel(
            IEventAggregator eventAggregator,
            IRegistrationService registrationService,
            string accountName)
        {                                                   
            // Both services are required, and a null argument fails construction immediately.
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _registrationService = registrationService ?? throw new ArgumentNullException(nameof(registrationService));

            // The header title is fixed, and its callback closes this screen by calling
            // TryCloseAsync without awaiting it.
            HeaderVm = new ScreenHeaderViewModel(
                "Customization",
                () => TryCloseAsync()
            );

            // Assigning through the property rather than the field raises the change notification
            // for bindings.
            AccountName = accountName;

            RequestKeyCommand = new ActionCommand(OnRequestKey);
        }

        public ScreenHeaderViewModel HeaderVm { get; }

        public ActionCommand RequestKeyCommand { get; }

        public string ActivationKey { get; set; }

        public string AccountName
        {
            get => _accountName;
            set
            {
                _accountName = value;
                // Notification is raised on every assignment, even when the value is unchanged.
                NotifyOfPropertyChange(nameof(AccountName));
            }
        }

        public void GoBack()
        {
            // The returned task is not awaited, so the method returns before subscribers have
            // handled the event.
            _eventAggregator.PublishOnUIThreadAsync(new CloseEvent());
        }

        /// <summary>
        /// Returning true keeps the ActivateKey action enabled at all times.
        /// </summary>
        public bool CanActivateKey()
        {
            return true;
        }
        
        public void ActivateKey()
        {            
        }
                
        public void OnRequestKey()
        {
        }

        /// <summary>
        /// Returning true keeps the Cancel action enabled at all times.
        /// </summary>
        public bool CanCancel()
        {
            return true;
        }
        
        public void Cancel()
        {
            _eventAggregator.PublishOnUIThreadAsync(new CloseEvent());
        }

        /// <summary>
        /// Marker event that carries no data; subscribers react to its type alone.
        /// </summary>
        public class CloseEvent : ISharedEvent
        {
        }

        public class ActivationSucceededEvent : ISharedEvent
        {
        }
    }
}
