/*
 * Converts nullable floats to the text shown in an editor and back.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public interface IFloatDisplayFormatHandler
    {
        string FormatForDisplay(float? value);
        float? ParseFromDisplay(string value);
    }
}
