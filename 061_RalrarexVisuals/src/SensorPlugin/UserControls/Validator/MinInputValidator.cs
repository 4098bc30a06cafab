/*
 * Validates culture-aware numeric input against an inclusive range. The lower end is fixed by the
 * constructor and the upper end is a settable property. An empty string is returned when the input
 * is accepted.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;
using System.ComponentModel;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Validator;

public class MinInputValidator : IInputValidator
{
    private readonly double _minValue;

    public MinInputValidator(double minValue)
    {
        _minValue = minValue;
    }

    [TypeConverter(typeof(DoubleNumberConverter))]
    public double MaxValue { get; set; } = double.MaxValue;

    public string ValidateInput(string input)
    {
        if (!CultureUtils.TryParseNumber(input, out double value))
        {
            return "Invalid number format";
        }

        // With a minimum of 0, input 0 passes and -1 fails, because both ends are inclusive.
        if (value < _minValue || value > MaxValue)
        {
            return string.Format("Value out of range (the number must be greater than or equal to {0} and less than or equal to {1})",
                CultureUtils.ToNumberString(_minValue),
                CultureUtils.ToNumberString(MaxValue));
        }

        return string.Empty;
    }
}
