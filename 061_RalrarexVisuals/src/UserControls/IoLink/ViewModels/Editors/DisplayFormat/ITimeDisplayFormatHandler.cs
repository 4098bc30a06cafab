/*
 * Formats nullable DateTime values for display and parses edited text back into them.
 */
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public interface ITimeDisplayFormatHandler
    {
        string FormatForDisplay(DateTime? value);
        DateTime? ParseFromDisplay(string value);
    }
}
