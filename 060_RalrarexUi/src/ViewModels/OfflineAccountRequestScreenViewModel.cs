/*
 * Screen for filling in registration steps and producing an offline account request file. The
 * constructor takes the steps from a factory, makes them all editable and watches each step's
 * CanProceed, so that CanRequestOfflineLogin is re-evaluated whenever a step's validity changes.
 * RequestOfflineAccount writes every step into one RegistrationDto and asks the service for the
 * file content. It then shows a confirmation dialog, lets the user save a ZIP file, and publishes
 * RegistrationSubmittedEvent only after a successful save. Cancel publishes CloseEvent, and
 * Dispose releases the per-step distributors.
 */
namespace Ralrarex.Ui.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using Caliburn.Micro;
    using Common;
    using Common.Communication.Events;
    using Common.EventHandling;
    using Common.Interfaces;
    using Common.Logging;
    using Common.Utils;
    using MoreLinq;
    using Services.OfflineLogin;
    using Ralrarex.Backend.Contracts;
    using Ralrarex.Visuals.Dialogs;


    public class OfflineAccountRequestScreenViewModel : Screen, IDisposable
    {
        private static readonly ILogger Logger = Logger<OfflineAccountRequestScreenViewModel>.Create();
        private readonly IEventAggregator _eventAggregator;
        private readonly IOfflineAccountRequestService _offlineAccountRequestService;
        /// <summary>
        /// A single DTO that every step writes into; it is created once and reused by each request
        /// attempt.
        /// </summary>
        private readonly RegistrationDto _registrationData;
        private readonly ISaveFileSystemDialog _saveFileSystemDialog;
        private readonly IWindowManager _windowManager;

        private bool _isLoading;
        /// <summary>
        /// True while a request runs; it forces CanRequestOfflineLogin to false so a second request
        /// cannot start.
        /// </summary>
        private bool _registrationInProgress;

        /// <summary>
        /// One distributor per step; Dispose releases them.
        /// </summary>
        private readonly List<PropertyChangedDistributor> _pcds = [];

        public OfflineAccountRequestScreenViewModel(
            ICoreServices coreServices,
            IOfflineAccountRequestService offlineAccountRequestService,
            IRegistrationStepViewModelFactory registrationStepViewModelFactory,
            ISaveFileSystemDialog saveFileSystemDialog)
        {
            _eventAggregator = coreServices.EventAggregator ?? throw new ArgumentNullException(nameof(ICoreServices));
            _offlineAccountRequestService = offlineAccountRequestService ??
                                      throw new ArgumentException(
                                          "Missing parameter offlineAccountRequestService",
                                          nameof(offlineAccountRequestService));
            _saveFileSystemDialog = saveFileSystemDialog ??
                                    throw new ArgumentException(
                                        "Missing parameter saveFileSystemDialog",
                                        nameof(saveFileSystemDialog));

            _windowManager = coreServices.WindowManager;

            HeaderVm = new ScreenHeaderViewModel("Offline Account Request");
            _registrationData = new RegistrationDto();

            // The steps are wrapped in a linked list; each resulting node gives its step through
            // Value and is passed to ObserveRegistrationStep.
            var registrationSteps = new LinkedList<IRegistrationStepViewModel>(
                registrationStepViewModelFactory.CreateConsecutiveSteps())
                .GetLinkedNodes();

            RegistrationSteps = new ObservableCollection<IRegistrationStepViewModel>(
                registrationSteps.Select(x => x.Value));

            // Without this check, All over an empty list would be true and the request could run
            // with nothing filled in.
            if (!RegistrationSteps.Any())
            {
                throw new ArgumentException("No offline request steps. At least one step is required.");
            }

            RegistrationSteps.ForEach(x => x.IsEditable = true);

            // Subscribes to each step's CanProceed so the combined guard below stays current.
            registrationSteps.ForEach(ObserveRegistrationStep);
        }

        public ScreenHeaderViewModel HeaderVm { get; }

        public ObservableCollection<IRegistrationStepViewModel> RegistrationSteps { get; }

        public bool IsLoading
        {
            get => _isLoading;
            set => Set(ref _isLoading, value);
        }

        /// <summary>
        /// With three steps of which one has CanProceed false, this is false; it is also false
        /// while a request is running.
        /// </summary>
        public bool CanRequestOfflineLogin => !_registrationInProgress &&
            RegistrationSteps.All(x => x.CanProceed);

        public void Dispose()
        {
            _pcds.ForEach(x => x.Dispose());
        }

        public async Task RequestOfflineAccount()
        {
            // Set and announced before the first await, so the request is disabled while the work
            // is in progress.
            _registrationInProgress = true;
            NotifyOfPropertyChange(nameof(CanRequestOfflineLogin));

            // Steps write into the DTO in collection order, so a later step can overwrite a field
            // an earlier one set.
            RegistrationSteps.ForEach(x => x.ApplyTo(_registrationData));

            try
            {
                var fileContent = await _offlineAccountRequestService.CreateRequestFile(_registrationData);

                // The dialog result is nullable; false or null skips saving, and nothing is
                // published.
                if (await ShowRegistrationCompleteDialog() == true)
                {
                    // The event is published only when the save dialog reports that the file was
                    // written.
                    if (await _saveFileSystemDialog.ShowFileDialogAndSaveFile("ZIP files (*.zip)|*.zip", "Save ZIP File",
                            "RALRAREXOfflineLoginRequest.zip", fileContent))
                    {
                        // Uses RegistrationScreenViewModel's event type, carrying the e-mail
                        // address from the filled DTO.
                        await _eventAggregator.PublishOnCurrentThreadAsync(new RegistrationScreenViewModel.RegistrationSubmittedEvent(_registrationData.EMail));
                    }
                }
            }
            catch (Exception e)
            {
                await ShowRequestFailedDialog(e);
                Logger.Error(e, $"Request for offline login failed: {e.Message}");
            }

            // Reached after normal completion and after a handled failure, so the request can be
            // started again either way.
            _registrationInProgress = false;
            NotifyOfPropertyChange(nameof(CanRequestOfflineLogin));
        }

        public Task Cancel()
        {
            // Closing is left to whoever handles CloseEvent; this screen only publishes it.
            return _eventAggregator.PublishOnCurrentThreadAsync(new CloseEvent());
        }

        private async Task<bool?> ShowRegistrationCompleteDialog()
        {
            // Shown after the request file content has been created and before the user chooses
            // where to save it.
            var dialog =
                "You have completed successfully the offline request form.\n\n" +
                "Click OK to download the offline login request file.\n" +
                "Send the offline login request file to support@service-desk.example.\n";

            var vm = new DialogViewModel("Request for Offline Account Submitted", dialog, DialogSize.SmallWidthVariableHeight,
                DefaultButtons.Ok);

            return await _windowManager.ShowDialogAsync(vm);
        }

        private Task ShowRequestFailedDialog(Exception e)
        {
            // The exception message is embedded in the dialog text for the user.
            var vm = new DialogViewModel("Request offline login Failed",
                $"There was an error in the Request process:\n\t{e.Message}\n\n" +
                "Try again or contact us by sending an email to support@service-desk.example.");

            return _windowManager.ShowDialogAsync(vm);
        }

        private void ObserveRegistrationStep(LinkedListNode<IRegistrationStepViewModel> node)
        {
            // The lambda captures the node, so each step's CanProceed change is routed through its
            // own node.
            var pcd = new PropertyChangedDistributor(node.Value);
            pcd.Add(nameof(IRegistrationStepViewModel.CanProceed), () => OnCanProceedChanged(node));
            _pcds.Add(pcd);
        }

        private void OnCanProceedChanged(LinkedListNode<IRegistrationStepViewModel> registrationStepNode)
        {
            // Any step's change re-raises the single combined property, so bindings re-read the
            // whole condition.
            NotifyOfPropertyChange(nameof(CanRequestOfflineLogin));
        }

        public class RequestCreatedEvent : ISharedEvent
        {
        }

        /// <summary>
        /// Published by Cancel and carries no data.
        /// </summary>
        public class CloseEvent : ISharedEvent
        {
        }
    }
}
