/*
 * Shows the signed-in account and offers logout and account deletion. The name and details come
 * from UserAccountChangedEvent, which the constructor subscribes to on the UI thread. The handler
 * re-announces the computed properties so bindings re-read them. Both actions first ping with a
 * 500 ms timeout: logout can go on offline after confirmation, but deletion cannot. A successful
 * deletion ends with a logout through IUserManagement.
 */
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.UserManagement;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using Microsoft.Identity.Client;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Ui.ViewModels;

public class AccountViewModel : GroupContentViewModelBase, IHandle<UserAccountChangedEvent>
{
    /// <summary>
    /// Timeout in milliseconds passed to each Ping call before logout or deletion.
    /// </summary>
    private const int DnsResolveTimeoutInMs = 500;
    private readonly IBackendResolver _backendResolver;
    private readonly IPingClient _pingClient;
    private readonly IDeleteAccountClient _deleteAccountClient;
    private readonly IUserManagement _userManagement;
    private readonly IWindowManager _windowManager;
    private IAccount _currentUser;
    private string _displayName;
    private static readonly ILogger Logger = Common.Logging.Logger<AccountViewModel>.Create();

    public AccountViewModel(IEventAggregator eventAggregator, IUserManagement userManagement,
        IWindowManager windowManager, IPingClient pingClient, IDeleteAccountClient deleteAccountClient, IBackendResolver backendResolver)
    {
        eventAggregator.SubscribeOnUIThread(this);
        _userManagement = userManagement;
        _windowManager = windowManager;
        _pingClient = pingClient;
        _deleteAccountClient = deleteAccountClient;
        _backendResolver = backendResolver;
    }

    public override
        string
        DisplayName
    {
        get => _displayName;
        set
        {
            _displayName = value;
            NotifyOfPropertyChange();
        }
    }

    /// <summary>
    /// Null until an account arrives. Otherwise it casts the account to RalrarexAccount, so any
    /// other IAccount type throws here, and shows the type and the backend on two lines.
    /// </summary>
    public string AccountDetails => _currentUser != null ? $"Account: {((RalrarexAccount)_currentUser).Type}\nBackend: {BackendUri}" : null;

    public string BackendUri => _backendResolver?.GetBackendUri();

    public bool ShowBackendUri => !BackendUri.Contains("-prod.");

    public Task HandleAsync(UserAccountChangedEvent message, CancellationToken cancellationToken)
    {
        _currentUser = message.User;
        // A null user in the event clears the account and shows a placeholder name.
        DisplayName = _currentUser != null ? _currentUser.Username : "No current user";
        // These three properties are computed, so they are re-announced here for bindings to read
        // their new values.
        NotifyOfPropertyChange(() => BackendUri);
        NotifyOfPropertyChange(() => ShowBackendUri);
        NotifyOfPropertyChange(() => AccountDetails);
        return Task.CompletedTask;
    }

    public async Task Logout()
    {
        // When offline, the user may still log out but is warned first.
        if (!await _pingClient.Ping(DnsResolveTimeoutInMs))
        {
            var messageDialog = new DialogViewModel("Attention", "You are currently offline. To login again, you need be online.\nContinue logging out?",
                DialogSize.Small, DefaultButtons.YesAndNo);
            await _windowManager.ShowDialogAsync(messageDialog);
            // Only an explicit Yes continues; No and a closed dialog both cancel the logout.
            if (messageDialog.Result != true)
            {
                return;
            }
        }

        await _userManagement.Logout();
    }

    public async Task DeleteAccount()
    {
        // Deletion needs the backend, so when offline this only informs the user and stops.
        if (!await _pingClient.Ping(DnsResolveTimeoutInMs))
        {
            var messageDialog = new DialogViewModel("Attention", "You are currently offline. To delete your account, you need be online.");
            await _windowManager.ShowDialogAsync(messageDialog);
            return;
        }

        var dialog = new DialogViewModel("Attention", "After deleting your account, you won't be able to use the software any more.\nYour stored configuration and data may be deleted.\nDo you want to continue?", DialogSize.Small, DefaultButtons.YesAndNo);
        await _windowManager.ShowDialogAsync(dialog);
        if (dialog.Result == true)
        {
            // If the delete fails, the error is logged and shown and the user stays logged in; the
            // logout below runs only after a successful delete.
            try
            {
                await _deleteAccountClient.DeleteAccount(_currentUser.Username);
            }
            catch (Exception ex)
            {
                Logger.Error("Failed to delete account for " + _currentUser.Username + ": " + ex.Message);
                var messageDialog = new DialogViewModel("Attention", "Deleting the account " + _currentUser.Username + " failed.\nPlease try again later or send a support request.");
                await _windowManager.ShowDialogAsync(messageDialog);
                return;
            }

            await _userManagement.Logout();
        }
    }
}
