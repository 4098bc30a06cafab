/*
 * Holds the account step's fields for data binding and copies them into the registration data.
 */
using Caliburn.Micro;
using Ralrarex.Backend.Contracts;

namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The account to register: an e-mail address, for a work or a personal account.
/// </summary>
public class AccountStepViewModel : PropertyChangedBase, IRegistrationStepViewModel
{
    private string _eMail;
    private bool _isEditable;
    private bool _usePersonalAccount;

    public string EMail
    {
        get => _eMail;
        set
        {
            Set(ref _eMail, value);
            // CanProceed is derived from EMail, so bindings to it are told to read it again.
            NotifyOfPropertyChange(nameof(CanProceed));
        }
    }

    public bool UsePersonalAccount
    {
        get => _usePersonalAccount;
        set => Set(ref _usePersonalAccount, value);
    }

    public bool IsEditable
    {
        get => _isEditable;
        set => Set(ref _isEditable, value);
    }

    /// <summary>
    /// Only an at sign is checked: "a@" passes, "ab" does not.
    /// </summary>
    public bool CanProceed => !string.IsNullOrWhiteSpace(EMail) && EMail.Contains('@');

    public void ApplyTo(RegistrationDto registration)
    {
        // The address is stored trimmed; a null address stays null.
        registration.EMail = EMail?.Trim();
        registration.UsePersonalAccount = UsePersonalAccount;
    }
}
