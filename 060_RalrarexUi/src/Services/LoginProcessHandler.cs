using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ralrarex.Common.UserManagement;
using Ralrarex.Ui.ViewModels;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Ui.Services;

/// <summary>
/// Signs the user in: again with the sign-in of before where a provider still holds it, else
/// through the login screen, whose choice it returns. Logging in with a provider that signs nobody
/// in goes back to the login screen.
/// </summary>
public class LoginProcessHandler : ILoginProcessHandler
{
    private readonly Func<LoginScreenViewModel> _loginScreenFactory;
    private readonly IUserManagement _userManagement;
    private readonly IWindowManager _windowManager;

    public LoginProcessHandler(IWindowManager windowManager, IUserManagement userManagement, Func<LoginScreenViewModel> loginScreenFactory)
    {
        _windowManager = windowManager;
        _userManagement = userManagement;
        _loginScreenFactory = loginScreenFactory;
    }

    public async Task<LoginResult> Show()
    {
        if (await _userManagement.LoginSilent())
        {
            return LoginResult.Login;
        }

        var loginScreen = _loginScreenFactory();
        await _windowManager.ShowDialogAsync(loginScreen);
        return await Complete(loginScreen.LoginResult, loginScreen.ClientId);
    }

    public Task ShowInfoDialog(string message)
    {
        return _windowManager.ShowDialogAsync(new DialogViewModel("Information", message));
    }

    /// <summary>
    /// A login signs in with the provider chosen on the login screen; the other choices are
    /// returned as they are.
    /// </summary>
    public async Task<LoginResult> Complete(LoginResult choice, string clientId)
    {
        if (choice != LoginResult.Login)
        {
            return choice;
        }

        return await _userManagement.Login(clientId) ? LoginResult.Login : LoginResult.Cancel;
    }
}
