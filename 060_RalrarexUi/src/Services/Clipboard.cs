/*
 * Passes text to and from the WPF system clipboard, setting a null text as an empty string.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Ui.Services;

/// <summary>
/// The Windows clipboard.
/// </summary>
public class Clipboard : IClipboard
{
    public void SetText(string text)
    {
        System.Windows.Clipboard.SetText(text ?? string.Empty);
    }

    public string GetText()
    {
        return System.Windows.Clipboard.GetText();
    }
}
