/*
 * Converts nullable DateTime values to display text and parses text back.
 */
using System;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat
{
    public interface ITimeDisplayFormatHandler
    {
        string FormatForDisplay(DateTime? value);

        DateTime? ParseFromDisplay(string value);
    }
}
