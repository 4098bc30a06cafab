/*
 * Shows unsigned integers as culture-formatted decimal numbers and parses them back. A scaling
 * handler, when given, maps raw values to display values and back.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat
{
	public class UIntegerDecDisplayFormatHandler : IUIntegerDisplayFormatHandler
	{
		private readonly ScalingHandler _scalingHandler;
		/// <summary>
		/// The first constructor always sets a count, zero by default; only the scaling constructor
		/// can leave it null.
		/// </summary>
		private readonly int? _decimals;

		public UIntegerDecDisplayFormatHandler(int decimals = 0)
		{
			this._decimals = new int?(decimals);
		}

		public UIntegerDecDisplayFormatHandler(ScalingHandler scalingHandler, int? decimals = null)
		{
			this._scalingHandler = scalingHandler;
			this._decimals = decimals;
		}

		public string FormatForDisplay(ulong? value)
		{
			if (!value.HasValue)
				return string.Empty;
			return this._scalingHandler == null ? CultureUtils.ToNumberString((object)value, this._decimals, int.MaxValue) : CultureUtils.ToNumberString((object)this._scalingHandler.ScaleForDisplay<ulong>(value.Value), this._decimals, int.MaxValue);
		}

		public ulong? ParseFromDisplay(string value)
		{
			if (this._scalingHandler == null)
			{
				ulong result;
				if (CultureUtils.TryParseNumber<ulong>(value, out result))
					return new ulong?(result);
			}
			else
			{
				double result;
				// With scaling, text is read as a double, so a fractional display value such as
				// 2.5 is accepted before it is mapped back to a raw value.
				if (CultureUtils.TryParseNumber<double>(value, out result))
				{
					ulong ScaledValue;
					this._scalingHandler.ScaleFromDisplay(result, out ScaledValue);
					return new ulong?(ScaledValue);
				}
			}
			return new ulong?();
		}
	}
}
