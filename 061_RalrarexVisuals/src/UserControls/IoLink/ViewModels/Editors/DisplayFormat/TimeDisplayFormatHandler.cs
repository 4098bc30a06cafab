/*
 * Formats and parses DateTime values through the TimeUtils IODD format helpers. Text that cannot
 * be parsed becomes null rather than an exception.
 */
using Ralrarex.Common.Import.IoLink;
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
	public class TimeDisplayFormatHandler : ITimeDisplayFormatHandler
	{
		public string FormatForDisplay(DateTime? value)
		{
			return TimeUtils.ToIoddFormatString(value);
		}

		public DateTime? ParseFromDisplay(string value)
		{
			DateTime result;
			if (TimeUtils.TryParseFromIoddFormat(value, out result))
				return new DateTime?(result);
			return new DateTime?();
		}
	}
}
