using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    /// <summary>
    /// A simple input validation class used to check if a input string can be parsed to a double, and is
    /// less or equal than a maximum value. You can additionally also set a minimum value to set constrains to the input.
    /// </summary>
    public class MaxInputValidator : IInputValidator
    {
        /// <summary>
        /// The maximum is fixed at construction; only the minimum can be changed afterwards.
        /// </summary>
        private readonly double _maxValue;

        /// <summary>
        /// Gets or sets the minimum value of the validator. Default: no minimum value.
        /// </summary>
        public double MinValue { get; set; } = double.MinValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="MaxInputValidator"/> class.
        /// </summary>
        /// <param name="maxValue">The maximum value.</param>
        public MaxInputValidator(double maxValue)
        {
            _maxValue = maxValue;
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
            if (doubleValue < MinValue || doubleValue > _maxValue)
            {
                string minString = CultureUtils.ToNumberString(MinValue);
                string maxString = CultureUtils.ToNumberString(_maxValue);
                return $"Value out of range (the number must be greater than or equal to {minString} and less than or equal to {maxString})";
            }

            // An empty string means the input is valid.
            return string.Empty;
        }
    }
}
