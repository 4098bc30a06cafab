/*
 * Holds the title text shown by the title template.
 */
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class TitleViewModel : ViewModelBase
{
    public TitleViewModel(string titleText)
    {
        TitleText = titleText;
    }

    public string TitleText { get; }
}
