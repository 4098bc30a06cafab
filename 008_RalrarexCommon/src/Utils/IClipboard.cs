/*
 * Minimal clipboard contract for setting and getting plain text.
 */
namespace Ralrarex.Common.Utils
{
    public interface IClipboard
    {
        void SetText(string text);

        string GetText();
    }
}
