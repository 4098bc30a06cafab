/*
 * Shows unsigned integers as hex text sized by the bit length, with a trailing "h", and parses
 * such text back.
 */
using System;
using System.Globalization;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
	public class UIntegerHexDisplayFormatHandler : IUIntegerDisplayFormatHandler
	{
		private readonly int _bitLength;

		public UIntegerHexDisplayFormatHandler(int bitLength)
		{
			this._bitLength = bitLength;
		}

		public string FormatForDisplay(ulong? value)
		{
			if (!value.HasValue)
				return "00h";
			return DisplayFormatHelpers.ToHexString(value, this._bitLength) + "h";
		}

		public ulong? ParseFromDisplay(string value)
		{
			string input = DisplayFormatHelpers.RemoveHexSpecifiers(value);
			ulong result;
			// The bit length is not checked here, so any hex value that fits 64 bits parses.
			return ulong.TryParse(input, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result) ? new ulong?(result) : new ulong?();
		}
	}
}
