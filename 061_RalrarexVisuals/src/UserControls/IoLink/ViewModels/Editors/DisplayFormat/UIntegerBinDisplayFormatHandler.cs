/*
 * Shows unsigned integers as binary text built by DisplayFormatHelpers from the bit length, with a
 * trailing "b", and parses such text back.
 */
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
	public class UIntegerBinDisplayFormatHandler : IUIntegerDisplayFormatHandler
	{
		private readonly int _bitLength;

		public UIntegerBinDisplayFormatHandler(int bitLength)
		{
			this._bitLength = bitLength;
		}

		public string FormatForDisplay(ulong? value)
		{
			ulong? nullable = value;
			long? uint64;
			if (!nullable.HasValue)
			{
				uint64 = new long?();
			}
			else
				uint64 = new long?((long)nullable.GetValueOrDefault());
			
            return DisplayFormatHelpers.ToBinaryString(uint64, this._bitLength) + "b";
		}

		public ulong? ParseFromDisplay(string value)
		{
			if (value == null)
				return new ulong?();
			// Case and spaces are ignored, so "1010 0001b" and "10100001B" both parse to 161.
			string str = value.ToUpperInvariant();
			string input = str.Replace(" ", string.Empty);
			if (input.EndsWith("B"))
				input = input.Substring(0, input.Length - 1);

            try
            {
				return new ulong?(Convert.ToUInt64(input, 2));
            }
            catch
            {
				return new ulong?();
            }
		}
	}
}
