using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// A simple input validation class used to check if a input string can be parsed to a double, and is inside 
    /// its bounds. You can additionally enforce the input to be an integer only.
    /// </summary>
    public class NumericInputValidator : IInputValidator
    {
        /// <summary>
        /// Gets or sets the minimum value of the validator. Default: no minimum value.
        /// </summary>
        public double MinValue { get; set; } = double.MinValue;
        
        /// <summary>
        /// Gets or sets the maximum value of the validator. Default: no maximum value.
        /// </summary>
        public double MaxValue { get; set; } = double.MaxValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericInputValidator"/> class.
        /// If a parameter is additionally also given, a suitable factor is assumed, i. e.
        /// for a factor of one, <see cref="InputShouldBeAnInteger"/> is set to true.
        /// </summary>
        /// <param name="parameter"></param>
        public NumericInputValidator(IDeviceParameter parameter)
        {
            // Only a long parameter with a factor of exactly 1 needs integer input. Any other
            // factor, or any other parameter type, allows decimals.
            InputShouldBeAnInteger = parameter is ILongParameter longParameter && longParameter.Factor == 1;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumericInputValidator"/> class.
        /// <see cref="InputShouldBeAnInteger"/> is initialized with false.
        /// </summary>
        public NumericInputValidator()
        {

        }

        /// <summary>
        /// If set to true, the validator makes sure that the input string only contains an integer and not a
        /// floating point.
        /// </summary>
        public bool InputShouldBeAnInteger { get; set; }

        /// <inheritdoc />
        public string ValidateInput(string input)
        {
            // The double parse runs first, so every input is checked against the bounds even when
            // the integer check is on.
            if (!CultureUtils.TryParseNumber<double>(input, out double doubleValue))
            {
                return "Invalid number format";
            }

            if (InputShouldBeAnInteger)
            {
                // Parsing as either long or ulong accepts integers beyond the long maximum that
                // are still valid ulong values. Anything with a fractional part fails both parses.
                if (!CultureUtils.TryParseNumber<long>(input, out _) && !CultureUtils.TryParseNumber<ulong>(input, out _))
                {
                    return "Invalid number format (the number must be an integer)";
                }
            }

            // Both bounds are inclusive and are compared as doubles, so integers near the ulong
            // limit lose precision in this check.
            if (doubleValue < MinValue || doubleValue > MaxValue)
            {
                string minString = CultureUtils.ToNumberString(MinValue);
                string maxString = CultureUtils.ToNumberString(MaxValue);
                return $"Value out of range (the number must be between {minString} and {maxString})";
            }

            // An empty string means the input is valid.
            return string.Empty;
        }
    }
}
