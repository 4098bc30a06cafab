/*
 * Formats nullable unsigned 64-bit integers as text and parses them back.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public interface IUIntegerDisplayFormatHandler
    {
        string FormatForDisplay(ulong? value);
        ulong? ParseFromDisplay(string value);
    }
}
