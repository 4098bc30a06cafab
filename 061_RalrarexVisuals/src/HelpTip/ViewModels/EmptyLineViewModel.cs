/*
 * Carries no data; its type alone selects the empty line template.
 */
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class EmptyLineViewModel : ViewModelBase
{
    public EmptyLineViewModel()
    {
    }
}
