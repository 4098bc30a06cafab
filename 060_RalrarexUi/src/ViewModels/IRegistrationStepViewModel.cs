using System.ComponentModel;
using Ralrarex.Backend.Contracts;

namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// One step of the registration and offline request forms: it collects some of the registration
/// data and tells whether it is complete.
/// </summary>
public interface IRegistrationStepViewModel : INotifyPropertyChanged
{
    bool IsEditable { get; set; }

    bool CanProceed { get; }

    /// <summary>
    /// Writes the step's fields into the registration data.
    /// </summary>
    void ApplyTo(RegistrationDto registration);
}
