/*
 * Pairs two help tip elements for the two-column template chosen by the template selector.
 */
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class ColumnViewModel : ViewModelBase
{
    public ColumnViewModel(IHelpTip element1, IHelpTip element2)
    {
        Element1 = element1;
        Element2 = element2;
    }

    public IHelpTip Element2 { get; }
    public IHelpTip Element1 { get; }
}
