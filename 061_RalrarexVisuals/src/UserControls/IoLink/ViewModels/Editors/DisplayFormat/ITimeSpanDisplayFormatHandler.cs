/*
 * Formats nullable TimeSpan durations for display and parses edited text back into them.
 */
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
    public interface ITimeSpanDisplayFormatHandler
    {
        string FormatForDisplay(TimeSpan? value);
        TimeSpan? ParseFromDisplay(string value);
    }
}
