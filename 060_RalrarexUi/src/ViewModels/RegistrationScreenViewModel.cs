/*
 * Takes the registration steps from the factory, makes each editable and lets the Register button
 * follow their completeness. Register merges the steps into one RegistrationDto and sends it; on
 * acceptance it publishes RegistrationSubmittedEvent, otherwise it shows a dialog. Cancel
 * publishes CloseEvent. A flag set for the duration of a send disables Register, so one send
 * cannot start while another runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using MoreLinq;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services.Registration;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// Registers a new account with the backend from the registration steps; the shell goes back to
/// the login when the registration was submitted or cancelled.
/// </summary>
public class RegistrationScreenViewModel : Screen
{
    private static readonly ILogger Logger = Logger<RegistrationScreenViewModel>.Create();
    private readonly IEventAggregator _eventAggregator;
    private readonly IRegistrationService _registrationService;
    private readonly IWindowManager _windowManager;
    /// <summary>
    /// True only while Register is sending; it is reset in finally, also after an exception.
    /// </summary>
    private bool _registrationInProgress;

    public RegistrationScreenViewModel(ICoreServices coreServices, IRegistrationService registrationService,
        IRegistrationStepViewModelFactory registrationStepViewModelFactory)
    {
        _eventAggregator = coreServices.EventAggregator;
        _windowManager = coreServices.WindowManager;
        _registrationService = registrationService ?? throw new ArgumentNullException(nameof(registrationService));
        HeaderVm = new ScreenHeaderViewModel("Registration");
        RegistrationSteps = new ObservableCollection<IRegistrationStepViewModel>(registrationStepViewModelFactory.CreateConsecutiveSteps());
        RegistrationSteps.ForEach(step =>
        {
            step.IsEditable = true;
            // Any property change of a step, not only CanProceed, re-raises CanRegister.
            step.PropertyChanged += (s, e) => NotifyOfPropertyChange(nameof(CanRegister));
        });
    }

    public ScreenHeaderViewModel HeaderVm { get; }

    public ObservableCollection<IRegistrationStepViewModel> RegistrationSteps { get; }

    /// <summary>
    /// Every step must be complete; with zero steps All is true and only the in-progress flag
    /// decides.
    /// </summary>
    public bool CanRegister => !_registrationInProgress && RegistrationSteps.All(step => step.CanProceed);

    public async Task Register()
    {
        _registrationInProgress = true;
        // Notifying before the await disables the button while the request runs.
        NotifyOfPropertyChange(nameof(CanRegister));
        var registration = new RegistrationDto();
        // Steps are applied in list order, so a later step would overwrite a field already set by
        // an earlier one.
        RegistrationSteps.ForEach(step => step.ApplyTo(registration));
        try
        {
            if (await _registrationService.RegisterAccount(registration))
            {
                await _eventAggregator.PublishOnCurrentThreadAsync(new RegistrationSubmittedEvent(registration.EMail));
                // Returning here still runs finally, which clears the flag.
                return;
            }

            // A false result gets this generic message; an exception instead shows its own message
            // text below.
            await _windowManager.ShowDialogAsync(new DialogViewModel("Registration failed", "The registration was not accepted. Please check your entries."));
        }
        catch (Exception e)
        {
            Logger.Error(e, "Registration failed");
            await _windowManager.ShowDialogAsync(new DialogViewModel("Registration failed", $"There was an error in the registration:\n\t{e.Message}"));
        }
        finally
        {
            _registrationInProgress = false;
            NotifyOfPropertyChange(nameof(CanRegister));
        }
    }

    public Task Cancel()
    {
        return _eventAggregator.PublishOnCurrentThreadAsync(new CloseEvent());
    }

    public class CloseEvent : ISharedEvent
    {
    }

    public class RegistrationSubmittedEvent : ISharedEvent
    {
        public RegistrationSubmittedEvent(string eMail)
        {
            EMail = eMail;
        }

        public string EMail { get; }
    }
}
