/*
 * Login dialog for offline mode. Editing the username or password clears any shown error and
 * enables login only when both fields are non-empty. Login passes the credentials to
 * IOfflineLoginService; on success it stores the account and closes with a true result, otherwise
 * it shows the returned error message. Exit clears the account and closes without a result, so
 * callers read Account after the dialog closes to learn the outcome.
 */
using System.Threading.Tasks;
using Ralrarex.Common.UserManagement;
using Ralrarex.Ui.Services.OfflineLogin;
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels
{
    public sealed class OfflineLoginViewModel : Screen
    {
        private readonly IOfflineLoginService _offlineLoginService;

        private bool _loginEnabled;
        private string _loginError;

        private string _password;

        private string _username;

        public OfflineLoginViewModel(IOfflineLoginService offlineLoginService)
        {
            _offlineLoginService = offlineLoginService;
            DisplayName = "Offline Login";
        }

        /// <summary>
        /// Set only on a successful login; Exit resets it to null.
        /// </summary>
        public RalrarexAccount Account { get; private set; }

        public string Username
        {
            get => _username;
            set
            {
                // The backing field is set before SetLoginEnabled reads the property.
                Set(ref _username, value);

                ClearLoginError();
                SetLoginEnabled();
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                Set(ref _password, value);

                ClearLoginError();
                SetLoginEnabled();
            }
        }

        public bool LoginEnabled
        {
            get => _loginEnabled;
            private set => Set(ref _loginEnabled, value);
        }

        public string LoginError
        {
            get => _loginError;
            private set => Set(ref _loginError, value);
        }

        public async Task Login()
        {
            // The old error is cleared before awaiting, so it is not shown while the new attempt
            // runs.
            LoginError = string.Empty;
            var (success, account, errorMessage) = await _offlineLoginService.TryLoginAsync(Username, Password);
            if (success)
            {
                Account = account;
                // Closes the screen with a true result after Account is set, so the caller sees
                // both.
                await TryCloseAsync(true);
            }
            else if (!string.IsNullOrEmpty(errorMessage))
            {
                LoginError = errorMessage;
            }
        }

        public async Task Exit()
        {
            LoginError = string.Empty;
            Account = null;
            await TryCloseAsync();
        }


        private void ClearLoginError()
        {
            LoginError = string.Empty;
        }

        private void SetLoginEnabled()
        {
            // A null field makes the null-conditional comparison false; for example, username "a"
            // with a null password gives false.
            LoginEnabled = Username?.Length > 0 && Password?.Length > 0;
        }
    }
}
