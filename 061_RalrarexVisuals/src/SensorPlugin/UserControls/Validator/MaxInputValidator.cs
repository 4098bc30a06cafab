/*
 * Validates culture-aware numeric input against an inclusive range. The upper end is fixed by the
 * constructor and the lower end is a settable property. An empty string is returned when the input
 * is accepted.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;
using System.ComponentModel;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Validator;

public class MaxInputValidator : IInputValidator
{
    private readonly double _maxValue;

    public MaxInputValidator(double maxValue)
    {
        _maxValue = maxValue;
    }

    [TypeConverter(typeof(DoubleNumberConverter))]
    public double MinValue { get; set; } = double.MinValue;

    public string ValidateInput(string input)
    {
        if (!CultureUtils.TryParseNumber(input, out double value))
        {
            return "Invalid number format";
        }

        // With a maximum of 100, input 100 passes and 150 fails, because both ends are inclusive.
        if (value < MinValue || value > _maxValue)
        {
            return string.Format("Value out of range (the number must be greater than or equal to {0} and less than or equal to {1})",
                CultureUtils.ToNumberString(MinValue),
                CultureUtils.ToNumberString(_maxValue));
        }

        return string.Empty;
    }
}
