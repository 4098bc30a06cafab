/*
 * Converts a nullable boolean to and from "true" and "false"; null shows as empty text, and
 * bool.TryParse ignores case and surrounding whitespace, so "TRUE" parses while other text or null
 * gives null.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public class BooleanTextDisplayFormatHandler : IBooleanDisplayFormatHandler
    {
        public string FormatForDisplay(bool? value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return value == false ? "false" : "true";
        }

        public bool? ParseFromDisplay(string value)
        {
            if (bool.TryParse(value, out var v))
            {
                return v;
            }

            return null;
        }
    }
}
