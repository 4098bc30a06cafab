using System.Collections.Generic;

namespace Ralrarex.Ui.ViewModels;

public interface IRegistrationStepViewModelFactory
{
    /// <summary>
    /// New steps of a registration, in the order they are filled in.
    /// </summary>
    IEnumerable<IRegistrationStepViewModel> CreateConsecutiveSteps();
}
