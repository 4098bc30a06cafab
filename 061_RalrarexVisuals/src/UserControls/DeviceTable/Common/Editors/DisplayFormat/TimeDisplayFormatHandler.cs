/*
 * Formats and parses date-times with TimeUtils' IODD format methods. Text that
 * TryParseFromIoddFormat rejects returns null instead of throwing.
 */
using System;

using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.MetaData;

#nullable enable

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class TimeDisplayFormatHandler : ITimeDisplayFormatHandler
{
    public string? FormatForDisplay(DateTime? value)
    {
        return TimeUtils.ToIoddFormatString(value);
    }

    public DateTime? ParseFromDisplay(string? value)
    {
        if (!TimeUtils.TryParseFromIoddFormat(value, out var parsed))
        {
            return null;
        }

        return parsed;
    }
}
