/*
 * Formats nullable signed 64-bit integers as text and parses them back.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public interface IIntegerDisplayFormatHandler
    {
        string FormatForDisplay(long? value);
        long? ParseFromDisplay(string value);
    }
}
