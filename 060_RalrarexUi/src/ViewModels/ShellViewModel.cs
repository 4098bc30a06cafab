/*
 * Drives the application shell. It keeps one active main screen at a time and moves the user
 * between the login, registration, offline, offline-account-request and main screens, reacting to
 * login results and to aggregator events. The constructor sets up the notification and account
 * side panes and loads an empty screen. It then runs startup checks on the domain, the license and
 * the configuration-file hash, and any of them can request shutdown. When the view loads, the
 * terms and conditions are shown synchronously before the login flow is queued on the UI thread.
 * Every screen switch goes through LoadContent, which resolves the view model from the IoC
 * container and activates it.
 */
using System;
using Autofac;
using Ralrarex.Common;
using Ralrarex.Common.App;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Configuration;
using System.Configuration;
using System.IO;
using System.DirectoryServices.ActiveDirectory;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Lorsavo.Common;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.UserManagement;
using Ralrarex.Common.Utils;
using Ralrarex.Common.FeatureToggles;
using Ralrarex.Ui.Models;
using Ralrarex.Ui.Services.OfflineLogin;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using Nito.AsyncEx;
using System.DirectoryServices;

namespace Ralrarex.Ui.ViewModels
{
    /// <summary>
    /// Events for the IHandle interfaces listed here are delivered on the UI thread, because the
    /// constructor subscribes through SubscribeOnUIThread. Close and submit events from the
    /// auxiliary screens lead back to the login flow.
    /// </summary>
    public class ShellViewModel : Conductor<Screen>.Collection.OneActive, IShell,
        IHandle<RegistrationScreenViewModel.CloseEvent>,
        IHandle<RegistrationScreenViewModel.RegistrationSubmittedEvent>,
        IHandle<OfflineAccountRequestScreenViewModel.CloseEvent>,
        IHandle<OfflineAccountRequestScreenViewModel.RequestCreatedEvent>,
        IHandle<OfflineScreenViewModel.CloseAndLoginEvent>,
        IHandle<OfflineScreenViewModel.OfflineScreenCloseAndRegisterEvent>,
        IHandle<UserAccountChangedEvent>
    {
        /// <summary>
        /// Side pane showing the notification history; IsNotificationsOpened mirrors its collapsed
        /// state.
        /// </summary>
        public PaneViewModel<GroupViewModel<NotificationsHistoryViewModel>> NotificationsPaneVm { get; } =
            new PaneViewModel<GroupViewModel<NotificationsHistoryViewModel>>();

        /// <summary>
        /// Side pane that holds the account view inside a chained group; IsUserAccountOpened
        /// mirrors its collapsed state.
        /// </summary>
        public PaneViewModel<GroupHolderViewModel> AccountPaneVm { get; } = new PaneViewModel<GroupHolderViewModel>();

        private static readonly ILogger Logger = Logger<ShellViewModel>.Create();
        private readonly ICoreServices _coreServices;
        private readonly ILoginProcessHandler _loginProcessHandler;
        private readonly INotificationService _notificationService;
        private readonly ISoftwareInfo _softwareInfo;

        private readonly IUpdateService _updateService;
        private readonly IUserManagement _userManagement;
        private readonly WelcomeDialogViewModel _welcomeDialogViewModel;
        private Screen _mainScreen;

        public ShellViewModel(INotificationHistory notificationHistory,
            ToastBarViewModel notificationToastBarViewModel, IUserManagement userManagement,
            ILoginProcessHandler loginProcessHandler, ICoreServices coreServices, IUpdateService updateService,
            INotificationService notificationService, ISignalDayChanged signalDayChanged,
            AccountViewModel accountViewModel, ISoftwareInfo softwareInfo,
            WelcomeDialogViewModel welcomeDialogViewModel, IOfflineActivationChecker offlineActivationChecker)
        {
            if (notificationHistory == null) throw new ArgumentNullException(nameof(notificationHistory));
            NotificationToastBarVm =
                notificationToastBarViewModel ?? throw new ArgumentNullException(nameof(notificationToastBarViewModel));
            _userManagement = userManagement;
            _loginProcessHandler = loginProcessHandler;
            _coreServices = coreServices;
            _updateService = updateService;
            _notificationService = notificationService;
            _softwareInfo = softwareInfo;
            _welcomeDialogViewModel = welcomeDialogViewModel;

            // Starts with both panes closed. The setters collapse a pane only if needed and raise
            // the change notifications.
            IsNotificationsOpened = false;
            IsUserAccountOpened = false;

            // Registers this instance for every IHandle event declared on the class.
            EventAggregatorExtensions.SubscribeOnUIThread(coreServices.EventAggregator, this);

            var notificationsHistoryViewModel =
                new NotificationsHistoryViewModel(notificationHistory, coreServices.WindowManager, signalDayChanged);
            NotificationsPaneVm.Content = new GroupViewModel<NotificationsHistoryViewModel>();
            NotificationsPaneVm.Content.Content = notificationsHistoryViewModel;
            NotificationsPaneVm.ExpandedTitle = "Notifications";
            NotificationsPaneVm.IsCollapsed = true;
            // Keeps IsNotificationsOpened in step when the pane is expanded or collapsed from its
            // own view.
            NotificationsPaneVm.PropertyChanged += NotificationsPane_PropertyChanged;
            NotificationsPaneVm.ExpandedTitle = "Notifications";
            // The bubble and the pane share the same history view model instance, so both show the
            // same notifications.
            NotificationsBubbleVm = new NotificationsBubbleViewModel(notificationsHistoryViewModel);

            AccountPaneVm.Content = new GroupHolderViewModel();
            // AddChained returns the group it added, and the account view model is placed into
            // that group below, after the pane is configured.
            var result = AccountPaneVm.Content.AddChained(new GroupViewModel<IGroupContentViewModel>());
            AccountPaneVm.ExpandedTitle = "User Account";
            AccountPaneVm.IsCollapsed = true;
            AccountPaneVm.PropertyChanged += AccountPane_PropertyChanged;
            result.Content = accountViewModel;

            // An empty screen fills the shell until OnViewLoaded starts the login flow.
            LoadContent<EmptyScreenViewModel>();

            // The domain check is skipped when the ignore-domain toggle is on or offline login is
            // active.
            if (!coreServices.FeatureToggles.IsFeatureEnabled<IgnoreDomainFeature>() &&
                !offlineActivationChecker.IsOfflineLoginActive())
            {
                CheckDomain();
            }

            // A disabled license-valid-until toggle is treated as an expired license, which is
            // reported and followed by a shutdown request.
            if (!coreServices.FeatureToggles.IsFeatureEnabled<Common.FeatureToggles.LicenseValidUntilFeature>())
            {
                HandleLicenseExpired();
            }

            // The configuration file is checked against a stored hash; a missing hash file or a
            // mismatch requests shutdown.
            if (!IsAppConfigValid())
            {
                HandleAppConfigInvalid();
            }
        }

        /// <summary>
        /// Computed on every read from the app setting plus any prerelease suffix of the product
        /// version.
        /// </summary>
        public string MainWindowTitle => GetMainWindowTitle();

        public NotificationsBubbleViewModel NotificationsBubbleVm { get; }
        public ToastBarViewModel NotificationToastBarVm { get; set; }

        public Screen MainScreen
        {
            get => _mainScreen;
            set
            {
                _mainScreen = value;

                // Has to be called to update MainScreenControl.Content
                NotifyOfPropertyChange(() => MainScreen);
            }
        }

        /// <summary>
        /// Resets the shell to the empty screen before reopening login, so the previous screen is
        /// no longer active while the login dialog runs.
        /// </summary>
        private async Task ShowLoginScreen()
        {
            await LoadContent<EmptyScreenViewModel>();
            await OpenLoginScreen();
        }

        public async Task HandleAsync(OfflineScreenViewModel.CloseAndLoginEvent message,
            CancellationToken cancellationToken)
        {
            await ShowLoginScreen();
        }

        public async Task HandleAsync(RegistrationScreenViewModel.CloseEvent message,
            CancellationToken cancellationToken)
        {
            await ShowLoginScreen();
        }

        /// <summary>
        /// Registering from the offline screen goes straight to the registration page, without a
        /// new login attempt.
        /// </summary>
        public async Task HandleAsync(OfflineScreenViewModel.OfflineScreenCloseAndRegisterEvent message,
            CancellationToken cancellationToken)
        {
            await OpenRegistrationPage();
        }

        /// <summary>
        /// After a registration is submitted the user is sent back to login.
        /// </summary>
        public async Task HandleAsync(RegistrationScreenViewModel.RegistrationSubmittedEvent message,
            CancellationToken cancellationToken)
        {
            await ShowLoginScreen();
        }

        public async Task HandleAsync(OfflineAccountRequestScreenViewModel.CloseEvent message,
            CancellationToken cancellationToken)
        {
            await ShowLoginScreen();
        }

        public async Task HandleAsync(OfflineAccountRequestScreenViewModel.RequestCreatedEvent message,
            CancellationToken cancellationToken)
        {
            await ShowLoginScreen();
        }

        /// <summary>
        /// Closes the account pane and re-evaluates CanOpenAccountView, which depends on the
        /// current user.
        /// </summary>
        public async Task HandleAsync(UserAccountChangedEvent message, CancellationToken cancellationToken)
        {
            IsUserAccountOpened = false;
            NotifyOfPropertyChange(() => CanOpenAccountView);

            // HACK: reopen the login screen as soon as the user was logged out rather than implementing an own screen for the logout
            if (message.User == null)
            {
                // Passing true closes the active screen rather than only deactivating it, so the
                // logged-out user's screen is discarded before login reopens.
                await DeactivateItemAsync(ActiveItem, true, cancellationToken);
                await OpenLoginScreen();
            }
        }

        // // Open the customization screen.
        public Task OpenCustomizationScreen()
        {
            return LoadContent<CustomizationScreenViewModel>();
        }

        // // Open the plugin management screen.
        public Task OpenPluginScreen()
        {
            return LoadContent<PluginScreenViewModel>();
        }

        /// <summary>
        /// The shutdown request is published and not awaited; the actual shutdown is left to
        /// subscribers of RequestShutdownEvent.
        /// </summary>
        public void CloseApplication()
        {
            _coreServices.EventAggregator.PublishOnCurrentThreadAsync(new RequestShutdownEvent());
        }

        /// <summary>
        /// Always allows closing; CanCloseAsync below answers the same way for the asynchronous
        /// path.
        /// </summary>
        public void CanClose(System.Action<bool> callback)
        {
            callback(true);
        }

        public override Task<bool> CanCloseAsync(CancellationToken cancellationToken)
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Shows the login dialog and acts on its result. Cancel calls OpenLoginScreen again, so
        /// the dialog keeps coming back until another result is chosen. An unlisted result throws,
        /// and OpenLoginScreen catches and reports that.
        /// </summary>
        public async Task OpenLoginScreenAsync()
        {
            try
            {
                var result = await _loginProcessHandler.Show();
                switch (result)
                {
                    case LoginResult.Exit:
                        CloseApplication();
                        break;
                    case LoginResult.Registration:
                    {
                        await OpenRegistrationPage();
                        break;
                    }
                    case LoginResult.Login:
                    {
                        await OpenMainPage();
                        break;
                    }
                    case LoginResult.Cancel:
                    {
                        await OpenLoginScreen();
                        break;
                    }
                    case LoginResult.OfflineAccountRequest:
                    {
                        await OpenRequestOfflineAccountScreen();
                        break;
                    }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (IdentityProviderNotReachableException)
            {
                await OpenOfflinePage();
            }

            // Runs after every branch, including the offline fallback, so the account button
            // reflects whether a user is now logged in.
            NotifyOfPropertyChange(() => CanOpenAccountView);
        }

        public Task OpenRequestOfflineAccountScreen()
        {
            return LoadContent<OfflineAccountRequestScreenViewModel>();
        }

        // Open login screen.
        public async Task OpenLoginScreen()
        {
            // Every exception from the login flow is caught here, logged and shown as a 30-second
            // error notification, so callers such as the event handlers never receive it.
            try
            {
                await OpenLoginScreenAsync()
                    .ConfigureAwait(true); // cannot configure to false because the app will exit otherwise??
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Error in {nameof(OpenLoginScreen)}");
                _notificationService.NotifyError("Error during login", "See log file for more details",
                    new DisplayOptions(DisplayDuration.For30Seconds));
            }
        }

        /// <summary>
        /// Loads the main screen first, then shows the optional dialogs one after another, awaiting
        /// each, and finally starts the update check in the background.
        /// </summary>
        public async Task OpenMainPage()
        {
            await LoadContent<MainScreenViewModel>();

            if (_coreServices.FeatureToggles.IsFeatureEnabled<Common.FeatureToggles.DevPreviewFeature>())
            {
                await ShowDevPreviewDialog();
            }

            var appConfig = _coreServices.Configuration.GetConfig<AppConfig>();
            // The welcome dialog is shown only once: the flag is cleared and saved after the
            // dialog has closed.
            if (appConfig.ShowWelcomeDialog)
            {
                var welcomeDialog = new DialogViewModel("Welcome", _welcomeDialogViewModel,
                    DialogSize.Medium);
                await _coreServices.WindowManager.ShowDialogAsync(welcomeDialog);
                appConfig.ShowWelcomeDialog = false;
                _coreServices.Configuration.SetConfig(appConfig);
            }

            if (_coreServices.FeatureToggles.IsFeatureEnabled<SoftwareUpdateFeature>())
            {
                CheckForUpdates();
            }
        }

        public Task OpenRegistrationPage()
        {
            return LoadContent<RegistrationScreenViewModel>();
        }

        /// <summary>
        /// AsyncContext.Run blocks until the terms dialog has finished, so login is queued on the
        /// UI thread only afterwards. If the terms were declined, a shutdown request has already
        /// been published by then.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            AsyncContext.Run(ShowTermsAndConditions);

            Execute.OnUIThreadAsync(OpenLoginScreen);
        }

        /// <summary>
        /// Closing the shell (close is true) shuts down the WPF application; a plain deactivation
        /// leaves it running.
        /// </summary>
        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            if (close)
            {
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Runs the check on a thread-pool task that is not awaited, so OpenMainPage returns
        /// without waiting for the result. If an update is found, the notification's action opens
        /// the software info dialog through DisplayAboutBox.
        /// </summary>
        private void CheckForUpdates()
        {
            Task.Run(async () =>
            {
                var updateInfo = await _updateService.CheckForUpdates();
                if (updateInfo.UpdateAvailable)
                {
                    _notificationService.NotifyInfo("Update available",
                        "You can start the update in the software info dialog. Click to open.",
                        new DisplayOptions(DisplayDuration.For1Minute),
                        new NotificationAction(DisplayAboutBox, "Open info dialog"));
                }
            });
        }

        /// <summary>
        /// The end date comes from the string value of the license-valid-until toggle, which has to
        /// be a date that DateTime.Parse accepts in the current culture.
        /// </summary>
        private Task ShowDevPreviewDialog()
        {
            var validUntilDateValue =
                DateTime.Parse(AppSettings.Instance.GetFeatureToggle(nameof(Common.FeatureToggles.LicenseValidUntilFeature)));
            var message = "You are running a development preview version of the RALRAREX. The software will run until " +
                          $"{validUntilDateValue.ToShortDateString()}." +
                          "\n\nThe following features are disabled:\n- IODD search\n- Catalog updates\n- Feedback" +
                          "\n\nPlease direct any feedback or questions directly to the developer who supplied you with this version.";
            var dialog = new DialogViewModel("Development preview version", message, DialogSize.Medium);
            return _coreServices.WindowManager.ShowDialogAsync(dialog);
        }

        /// <summary>
        /// Only the first hyphen splits the version. For example, 2.1.0-rc-1 gives the title
        /// followed by (rc-1), while 2.1.0 without a hyphen gives the bare title.
        /// </summary>
        private string GetMainWindowTitle()
        {
            var title = AppSettings.Instance.GetAppSetting(nameof(MainWindowTitle));
            var versionParts = _softwareInfo.ProductVersion.Split('-', 2);

            if (versionParts.Length == 2)
            {
                return title + " (" + versionParts[1] + ")";
            }

            return title;
        }

        /// <summary>
        /// Asks the side bar, through the event aggregator, to invoke its bottom item registered
        /// under the command name AboutBoxCommand.
        /// </summary>
        private void DisplayAboutBox()
        {
            _coreServices.EventAggregator.PublishOnCurrentThreadAsync(new InvokeSideBarBottomItemEvent("AboutBoxCommand"));
        }

        /// <summary>
        /// Returns at once when the toggle is off. Otherwise it waits for the modal dialog and
        /// requests shutdown if the terms were not accepted.
        /// </summary>
        private async Task ShowTermsAndConditions()
        {
            if (!_coreServices.FeatureToggles.
                    IsFeatureEnabled<TermsAndConditionsAtStartupFeature>())
                return;

            var dialog = new TermsAndConditionsDialogViewModel();
            await _coreServices.WindowManager.ShowDialogAsync(dialog);

            if (!dialog.ConditionsAccepted)
                CloseApplication();
        }

        /// <summary>
        /// Shows an info dialog and requests shutdown when the machine is not in the expected
        /// domain.
        /// </summary>
        private void CheckDomain()
        {
            var isLorsavoDomain = IsLorsavoDomain();
            if (!isLorsavoDomain)
            {
                _loginProcessHandler.ShowInfoDialog("Lorsavo domain not found!");
                CloseApplication();
            }
        }

        /// <summary>
        /// Returns false when no current domain can be found; the two Active Directory exceptions
        /// are logged as a warning, and any other exception reaches the constructor. A domain name
        /// counts only if it ends with the expected suffix, compared case-sensitively, and a null
        /// name gives false.
        /// </summary>
        private bool IsLorsavoDomain()
        {
            string domain;
            try
            {
                domain = Domain.GetCurrentDomain().Name;
            }
            catch (Exception ex) when (ex is ActiveDirectoryOperationException ||
                                       ex is ActiveDirectoryServerDownException)
            {
                Logger.Warning(
                    $"Connection to Lorsavo domain failed. Maybe you are not connected to Lorsavo domain (baumernet.example) or the program has been started from a network drive. Further information: {ex.Message}");
                return false;
            }

            return domain?.EndsWith("baumernet.example") == true;
        }

        /// <summary>
        /// Called whenever the license toggle is off; reports the expiry and requests shutdown.
        /// </summary>
        private void HandleLicenseExpired()
        {
            _loginProcessHandler.ShowInfoDialog("Your license has expired!");
            CloseApplication();
        }

        /// <summary>
        /// Looks for the config file and the hash file next to the executing assembly. A missing
        /// hash file means invalid. Otherwise the stored text is accepted if it equals the salt
        /// constant itself or the salted hash of the config file's text.
        /// </summary>
        private bool IsAppConfigValid()
        {
            var assemblyFile = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            var appConfigFile = $"{assemblyFile}\\appSettings.json";
            var hashFile = Path.Combine(assemblyFile, Constants.ConfigHashFileName);

            if (!File.Exists(hashFile))
            {
                return false;
            }
            var expectedHash = File.ReadAllText(hashFile);

            return IsDevelopmentKey(expectedHash) || IsHashValid(appConfigFile, expectedHash);
        }

        private bool IsDevelopmentKey(string hash)
        {
            return hash == Constants.ConfigHashSalt;
        }

        /// <summary>
        /// Hashes the whole config file text with the salt and compares the result by exact string
        /// equality, so any trailing newline or whitespace in the hash file makes the check fail.
        /// </summary>
        private bool IsHashValid(string appConfigFile, string hash)
        {
            var calculatedHash = HashCalculator.GetHashString(File.ReadAllText(appConfigFile), Constants.ConfigHashSalt);
            return hash == calculatedHash;
        }

        private void HandleAppConfigInvalid()
        {
            _loginProcessHandler.ShowInfoDialog("Application configuration file is invalid!");
            CloseApplication();
        }

        private Task OpenOfflinePage()
        {
            return LoadContent<OfflineScreenViewModel>();
        }

        /// <summary>
        /// Copies the pane's own collapse changes into IsNotificationsOpened and ignores all other
        /// property changes.
        /// </summary>
        private void NotificationsPane_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(NotificationsPaneVm.IsCollapsed))
            {
                IsNotificationsOpened = !NotificationsPaneVm.IsCollapsed;
            }
        }

        private void AccountPane_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == nameof(AccountPaneVm.IsCollapsed))
            {
                IsUserAccountOpened = !AccountPaneVm.IsCollapsed;
            }
        }

        /// <summary>
        /// When no screen is given, one is resolved from the IoC container for TViewmodel, and a
        /// type that is not a Screen throws ArgumentException. ActivateItemAsync on this one-active
        /// conductor makes it the active item and deactivates the previous one.
        /// </summary>
        private Task LoadContent<TViewmodel>(Screen screen = null)
        {
            if (screen == null)
            {
                if (IoC.Get<TViewmodel>() is not Screen screenInstance)
                {
                    throw new ArgumentException($"Base type of {typeof(TViewmodel)} must be {nameof(Screen)}!");
                }

                screen = screenInstance;
            }

            return ActivateItemAsync(screen);
        }

        /// <summary>
        /// The guard flips IsCollapsed only when it does not already match: opening with
        /// IsCollapsed true sets it to false, and a repeated call changes nothing. That guard ends
        /// the loop through the pane handler, whose call back into this setter finds the state
        /// already matching. Opening this pane closes the account pane, so at most one is open.
        /// </summary>
        public bool IsNotificationsOpened
        {
            get => !NotificationsPaneVm.IsCollapsed;
            set
            {
                if (NotificationsPaneVm.IsCollapsed == value)
                {
                    NotificationsPaneVm.IsCollapsed = !value;
                }

                NotifyOfPropertyChange();

                if (IsNotificationsOpened)
                {
                    IsUserAccountOpened = false;
                }
            }
        }

        /// <summary>
        /// Mirrors IsNotificationsOpened with the same guard: opening the account pane closes the
        /// notifications pane.
        /// </summary>
        public bool IsUserAccountOpened
        {
            get => !AccountPaneVm.IsCollapsed;
            set
            {
                if (AccountPaneVm.IsCollapsed == value)
                {
                    AccountPaneVm.IsCollapsed = !value;
                }

                NotifyOfPropertyChange();

                if (IsUserAccountOpened)
                {
                    IsNotificationsOpened = false;
                }
            }
        }

        /// <summary>
        /// True only while a user is logged in. It has no setter, so its notification is raised by
        /// hand after login and on account changes.
        /// </summary>
        public bool CanOpenAccountView => _userManagement.CurrentUser != null;
        /// <summary>
        /// Follows the user-management feature toggle and is read on each access.
        /// </summary>
        public bool AccountViewVisible => _coreServices.FeatureToggles.IsFeatureEnabled<UserManagementFeature>();
        public bool NotificationsViewVisible => true;
    }
}
