/*
 * Converts nullable booleans to display text and parses that text back.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public interface IBooleanDisplayFormatHandler
    {
        string FormatForDisplay(bool? value);
        bool? ParseFromDisplay(string value);
    }
}
