using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// The decimal order of magnitude of a factor (0.1: -1, 1: 0, 100: 2), and the number format
    /// that shows values scaled by it with the decimals it brings.
    /// </summary>
    public class OrderOfMagnitude
    {
        public OrderOfMagnitude(double value)
        {
            Value = value == 0 ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(value)) + 1e-9);
        }

        public int Value { get; }

        public NumberFormat ToNumberFormat() => Value switch
        {
            >= 0 => NumberFormat.Integer,
            -1 => NumberFormat.OneDecimal,
            -2 => NumberFormat.TwoDecimal,
            -3 => NumberFormat.ThreeDecimal,
            -4 => NumberFormat.FourDecimal,
            -5 => NumberFormat.FiveDecimal,
            _ => NumberFormat.SixDecimal,
        };
    }
}
