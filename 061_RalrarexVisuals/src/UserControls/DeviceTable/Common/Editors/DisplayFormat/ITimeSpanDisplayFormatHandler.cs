/*
 * Converts nullable TimeSpan values to display text and parses text back into them.
 */
using System;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat
{
    public interface ITimeSpanDisplayFormatHandler
    {
        string FormatForDisplay(TimeSpan? value);

        TimeSpan? ParseFromDisplay(string value);
    }
}
