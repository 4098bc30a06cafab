/*
 * Formats and parses time spans with TimeSpanUtils' IODD format methods. Text that
 * TryParseFromIoddFormat rejects returns null instead of throwing.
 */
using System;

using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.MetaData;

#nullable enable

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

public class TimeSpanDisplayFormatHandler : ITimeSpanDisplayFormatHandler
{
    public string? FormatForDisplay(TimeSpan? value)
    {
        return TimeSpanUtils.ToIoddFormatString(value);
    }

    public TimeSpan? ParseFromDisplay(string? value)
    {
        if (!TimeSpanUtils.TryParseFromIoddFormat(value, out var parsed))
        {
            return null;
        }

        return parsed;
    }
}
