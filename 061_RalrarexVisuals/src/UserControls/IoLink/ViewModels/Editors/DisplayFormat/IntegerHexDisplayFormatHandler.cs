using System;
using System.Globalization;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
	public class IntegerHexDisplayFormatHandler : IIntegerDisplayFormatHandler
	{
		private readonly int _bitLength;

		public IntegerHexDisplayFormatHandler(int bitLength)
		{
			this._bitLength = bitLength;
		}

		public string FormatForDisplay(long? value)
		{
			// A missing value shows as "00h", not as an empty field.
			if (!value.HasValue)
				return "00h";
			return DisplayFormatHelpers.ToHexString(value, this._bitLength) + "h";
		}

		public long? ParseFromDisplay(string value)
		{
			string input = DisplayFormatHelpers.RemoveHexSpecifiers(value);
			long result1;
			sbyte result2;
			// Only the type that holds the bit length is tried, so a hex string that overflows it
			// gives null. With 8 bits, "FF" parses as sbyte -1, so the top bit reads as a sign.
			if (this._bitLength <= 8 && sbyte.TryParse(input, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result2))
				return new long?((long)result2);
			short result3;
			if (this._bitLength > 8 && this._bitLength <= 16 && short.TryParse(input, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result3))
				return new long?((long)result3);
			int result4;
			if (this._bitLength > 16 && this._bitLength <= 32 && int.TryParse(input, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result4))
				return new long?((long)result4);
			// A value that does not fit the type of the bit length, or a bit length over 64, gives
			// null rather than an exception.
			return this._bitLength > 32 && this._bitLength <= 64 && long.TryParse(input, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result1) ? new long?(result1) : new long?();
		}
	}
}
