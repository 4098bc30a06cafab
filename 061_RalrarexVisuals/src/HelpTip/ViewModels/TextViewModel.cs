/*
 * Holds a header and body text for the text-and-header template.
 */
namespace Ralrarex.Visuals.HelpTip.ViewModels;

public class TextViewModel : ViewModelBase
{
    public TextViewModel(string header, string text)
    {
        Header = header;
        Text = text;
    }

    public string Header { get; }
    public string Text { get; }
}
