/*
 * Formats and parses TimeSpan values through the TimeSpanUtils IODD format helpers. Unparseable
 * text yields null, so callers test HasValue instead of catching exceptions.
 */
using Ralrarex.Common.Import.IoLink;
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
	public class TimeSpanDisplayFormatHandler : ITimeSpanDisplayFormatHandler
	{
		public string FormatForDisplay(TimeSpan? value)
		{
			return TimeSpanUtils.ToIoddFormatString(value);
		}

		public TimeSpan? ParseFromDisplay(string value)
		{
			TimeSpan result;
			if (TimeSpanUtils.TryParseFromIoddFormat(value, out result))
				return new TimeSpan?(result);
			return new TimeSpan?();
		}
	}
}
