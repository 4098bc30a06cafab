/*
 * Converts a nullable boolean to and from the digits "0" and "1": null shows as empty text, and
 * parsing trims whitespace first, so " 1 " gives true while any other text gives null.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public class BooleanNumberDisplayFormatHandler : IBooleanDisplayFormatHandler
    {
        public string FormatForDisplay(bool? value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            return value == false ? "0" : "1";
        }

        public bool? ParseFromDisplay(string value)
        {
            value = value.Trim();

            if (value.Equals("0"))
            {
                return false;
            }

            if (value.Equals("1"))
            {
                return true;
            }

            return null;
        }
    }
}
