/*
 * Wraps one help tip for the single item template.
 */
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class SingleViewModel : ViewModelBase
{
    public SingleViewModel(IHelpTip item)
    {
        Item = item;
    }

    public IHelpTip Item { get; }
}
