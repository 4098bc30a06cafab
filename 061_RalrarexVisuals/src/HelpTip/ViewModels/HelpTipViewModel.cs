/*
 * Caliburn.Micro screen that exposes one help tip as settable content for its view.
 */
using Ralrarex.Common.HelpTip;
using Caliburn.Micro;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class HelpTipViewModel : Screen
{
    public HelpTipViewModel(IHelpTip tip)
    {
        HelpTipContent = tip;
    }

    public IHelpTip HelpTipContent { get; set; }
}
