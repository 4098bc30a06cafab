using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// A simple input validation class used to check if a input string can be parsed to a double, and is
    /// greater or equal than a minimum value. You can additionally also set a maximum value to set constrains to the input.
    /// </summary>
    public class MinInputValidator : IInputValidator
    {
        /// <summary>
        /// The minimum is fixed at construction; only the maximum can be changed afterwards.
        /// </summary>
        private readonly double _minValue;

        /// <summary>
        /// Gets or sets the maximum value of the validator. Default: no maximum value.
        /// </summary>
        public double MaxValue { get; set; } = double.MaxValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="MinInputValidator"/> class.
        /// </summary>
        /// <param name="minValue">The minimum value.</param>
        public MinInputValidator(double minValue)
        {
            _minValue = minValue;
        }

        /// <inheritdoc />
        public string ValidateInput(string input)
        {
            // Parsing goes through CultureUtils, so the accepted decimal separator follows its
            // culture rules.
            if (!CultureUtils.TryParseNumber<double>(input, out double doubleValue))
            {
                return "Invalid number format";
            }

            // Both bounds are inclusive, and the message reports them in the same culture format.
            if (doubleValue < _minValue || doubleValue > MaxValue)
            {
                string minString = CultureUtils.ToNumberString(_minValue);
                string maxString = CultureUtils.ToNumberString(MaxValue);
                return $"Value out of range (the number must be greater than or equal to {minString} and less than or equal to {maxString})";
            }

            // An empty string means the input is valid.
            return string.Empty;
        }
    }
}
