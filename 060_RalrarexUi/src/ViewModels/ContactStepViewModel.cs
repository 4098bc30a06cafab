/*
 * Holds the contact step's fields for binding and copies all nine into the registration data; only
 * the three required fields raise change notifications, since CanProceed is derived from them.
 */
using Caliburn.Micro;
using Ralrarex.Backend.Contracts;

namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// The person and company of a registration; first name, last name and company are required.
/// </summary>
public class ContactStepViewModel : PropertyChangedBase, IRegistrationStepViewModel
{
    private string _company;
    private string _firstName;
    private bool _isEditable;
    private string _lastName;

    public string FirstName
    {
        get => _firstName;
        set
        {
            Set(ref _firstName, value);
            // Notifying CanProceed also raises PropertyChanged, which the registration screen
            // listens to in order to re-evaluate its Register button.
            NotifyOfPropertyChange(nameof(CanProceed));
        }
    }

    public string LastName
    {
        get => _lastName;
        set
        {
            Set(ref _lastName, value);
            NotifyOfPropertyChange(nameof(CanProceed));
        }
    }

    public string Company
    {
        get => _company;
        set
        {
            Set(ref _company, value);
            NotifyOfPropertyChange(nameof(CanProceed));
        }
    }

    /// <summary>
    /// The optional fields are plain auto-properties that raise no PropertyChanged, so values set
    /// from code do not reach the view.
    /// </summary>
    public string Position { get; set; }

    public string StreetAddress { get; set; }

    public string PostalCode { get; set; }

    public string City { get; set; }

    public string Country { get; set; }

    public string Phone { get; set; }

    public bool IsEditable
    {
        get => _isEditable;
        set => Set(ref _isEditable, value);
    }

    /// <summary>
    /// Whitespace-only input counts as empty: a Company of "  " blocks proceeding.
    /// </summary>
    public bool CanProceed => !string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(LastName) &&
                              !string.IsNullOrWhiteSpace(Company);

    public void ApplyTo(RegistrationDto registration)
    {
        // Values are copied as entered, without trimming, unlike the e-mail of the account step.
        registration.FirstName = FirstName;
        registration.LastName = LastName;
        registration.Company = Company;
        registration.Position = Position;
        registration.StreetAddress = StreetAddress;
        registration.PostalCode = PostalCode;
        registration.City = City;
        registration.Country = Country;
        registration.Phone = Phone;
    }
}
