using System.Collections.Generic;

namespace Ralrarex.Ui.ViewModels;

/// <summary>
/// A registration has two steps: the account (e-mail address, work or personal account), then
/// the person and company.
/// </summary>
public class RegistrationStepViewModelFactory : IRegistrationStepViewModelFactory
{
    public IEnumerable<IRegistrationStepViewModel> CreateConsecutiveSteps()
    {
        return new IRegistrationStepViewModel[] { new AccountStepViewModel(), new ContactStepViewModel() };
    }
}
