/*
 * Dialog model for entering a username and password for one IO-Link master. On construction it
 * loads the stored credentials for the master's name and serial number. SetAuthentication tests
 * the entered pair through the master's authentication extension, saves it only if the test
 * passes, confirms, and then disconnects and reconnects the master. ModifiedCredentials is
 * recomputed on every username or password change.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Common.Configuration.JsonIoLinkMaster;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master.Authentication
{
    public class ConnectionAuthenticationSettingsViewModel : Screen
    {
        private readonly IAuthenticationCredentialService _authenticationCredentialService;
        private readonly Action _closeAction;
        private readonly IDeviceManager _deviceManager;
        private readonly IIoLinkMaster _ioLinkMaster;
        private readonly IWindowManager _windowManager;
        private bool _modifiedCredentials;
        private bool _textBlockVisibility;
        private string _password = string.Empty;
        private string _username = string.Empty;

        public ConnectionAuthenticationSettingsViewModel(
            IIoLinkMaster ioLinkMaster,
            IDeviceManager deviceManager,
            IWindowManager windowManager,
            IAuthenticationCredentialService authenticationCredentialService,
            Action closeAction)
        {
            _ioLinkMaster = ioLinkMaster ?? throw new ArgumentNullException(nameof(ioLinkMaster));
            _deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
            _windowManager = windowManager ?? throw new ArgumentNullException(nameof(windowManager));
            _authenticationCredentialService = authenticationCredentialService ??
                                               throw new ArgumentNullException(nameof(authenticationCredentialService));
            _closeAction = closeAction;
            // TextBlockVisibility is set to true before loading so it holds that value when the
            // dialog opens.
            TextBlockVisibility = true;
            Initialize();
        }

        public bool ModifiedCredentials
        {
            get => _modifiedCredentials;
            set => Set(ref _modifiedCredentials, value, nameof(ModifiedCredentials));
        }

        public string Username
        {
            get => _username;
            set
            {
                Set(ref _username, value, nameof(Username));
                // With username "admin" and an empty password this yields false, so both fields
                // must be filled.
                ModifiedCredentials = IsAuthenticationModified();
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                Set(ref _password, value, nameof(Password));
                ModifiedCredentials = IsAuthenticationModified();
            }
        }

        public bool TextBlockVisibility
        {
            get => _textBlockVisibility;
            set
            {
                _textBlockVisibility = value;
                NotifyOfPropertyChange(nameof(TextBlockVisibility));
            }
        }

        public async Task SetAuthentication()
        {
            // A failed test shows a dialog and returns before anything is saved or reconnected.
            if (!await TestUserAuthentication(Username, Password))
            {
                await _windowManager.ShowDialogAsync(new DialogViewModel("User authentication failed",
                    "Failed to apply user authentication. \nNote: Only ASCII characters can be used in username and password."));
                return;
            }

            SaveUserCredentials();
            await _windowManager.ShowDialogAsync(new DialogViewModel("User authentication",
                "User authentication settings successfully applied."));
            // The reconnect starts only after the success dialog has been closed.
            await TryReconnectWithNewAuthentication();
        }

        public void CancelAuthentication()
        {
            // The close action comes from the creator of the dialog and, unlike the other
            // dependencies, is not null-checked.
            _closeAction.Invoke();
        }


        private async Task TryReconnectWithNewAuthentication()
        {
            // Disconnect is awaited first so the device manager reconnects a master that is
            // already disconnected.
            await _ioLinkMaster.Disconnect();
            await _deviceManager.ReconnectDevice(_ioLinkMaster);
        }

        private void SaveUserCredentials()
        {
            _authenticationCredentialService.Save(_ioLinkMaster, Username, Password);
        }

        private void Initialize()
        {
            LoadAuthentication();
        }

        private void LoadAuthentication()
        {
            var (userName, password) =
                _authenticationCredentialService.GetCredentials(_ioLinkMaster.MasterInfo.Name
                    , _ioLinkMaster.MasterInfo.SerialNumber);
            // When both stored values exist, only the username is shown. Password stays empty, so
            // ModifiedCredentials is false until the user types a password.
            if (userName != null && password != null)
            {
                Username = userName;
                return;
            }

            Username = string.Empty;
            Password = string.Empty;
        }

        private bool IsAuthenticationModified()
        {
            // True whenever both fields are non-empty; it does not compare them with the stored
            // credentials.
            return !string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password);
        }

        private async Task<bool> TestUserAuthentication(string userName, string password)
        {
            // Uses the first extension that implements IAuthenticationBehavior; a master without
            // one fails the test, and the failure dialog is shown.
            var auth = _ioLinkMaster.Extensions.FirstOfType<IAuthenticationBehavior>();
            if (auth is null)
            {
                return false;
            }

            return await auth.CheckAuthentication(userName, password);
        }
    }
}
