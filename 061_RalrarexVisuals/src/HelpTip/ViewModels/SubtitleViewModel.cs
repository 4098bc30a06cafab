/*
 * Holds the subtitle text shown by the subtitle template.
 */
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class SubtitleViewModel : ViewModelBase
{
    public SubtitleViewModel(string subTitleText)
    {
        SubtitleText = subTitleText;
    }

    public string SubtitleText { get; }
}
