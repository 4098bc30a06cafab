/*
 * Checks text against a numeric range and returns an error message, or an empty string when the
 * input is acceptable. The value is first parsed, then optionally required to be an integer, then
 * tested against either a list of ranges or the single MinValue..MaxValue range. Bounds are
 * compared through an epsilon tolerance.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.SensorPlugin.UserControls.Validator;

public class NumericInputValidator : IInputValidator
{
    private readonly DoubleComparisonExtensions.Epsilon _epsilon = new DoubleComparisonExtensions.Epsilon(6);

    public NumericInputValidator(double minValue, double maxValue, bool inputShouldBeAnInteger = false)
    {
        MinValue = minValue;
        MaxValue = maxValue;
        InputShouldBeAnInteger = inputShouldBeAnInteger;
    }

    public NumericInputValidator(INumericLimiter limiter, bool inputShouldBeAnInteger = false)
    {
        // A limiter of any other type matches neither case. MinValue and MaxValue then stay 0 and
        // LimiterList stays null, so only 0 passes.
        switch (limiter)
        {
            case NumericLimiter _:
                MinValue = limiter.Min;
                MaxValue = limiter.Max;
                break;
            case NumericMultiLimiter numericLimiter:
                LimiterList = numericLimiter.LimiterList;
                break;
        }

        InputShouldBeAnInteger = inputShouldBeAnInteger;
    }

    public double MinValue { get; set; }
    public double MaxValue { get; set; }
    public IEnumerable<NumericLimiter> LimiterList { get; set; }

    public bool HasMultiLimiter => LimiterList != null && LimiterList.Any();

    public bool InputShouldBeAnInteger { get; set; }

    public string ValidateInput(string input)
    {
        if (!CultureUtils.TryParseNumber(input, out double val))
            return "Invalid number format";

        var epsilon = _epsilon;

        // The integer check parses the text again. Accepting ulong as well lets integers above
        // long.MaxValue through.
        if (InputShouldBeAnInteger && !(CultureUtils.TryParseNumber(input, out long _) || CultureUtils.TryParseNumber(input, out ulong _)))
            return "Invalid number format (the number must be an integer)";

        // A non-null list replaces the single range entirely, and MinValue and MaxValue are
        // ignored. Bounds are inclusive: the value passes if it is neither below Min nor above Max
        // of any one range.
        if (LimiterList != null)
        {
            var errorMessage = "Value out of range, the number must be between one of the following ranges:\n";

            foreach (var limiter in LimiterList)
            {
                if (!val.LessThan(limiter.Min, epsilon) && !val.GreaterThan(limiter.Max, epsilon))
                    return string.Empty;

                // Example: with ranges 0–10 and 20–30, input 15 fails both. The result is the
                // header, then "0 and 10", a newline, and "20 and 30".
                errorMessage += $"{limiter.Min.ToNumberString()} and {limiter.Max.ToNumberString()}";

                if (limiter != LimiterList.Last())
                {
                    errorMessage += "\n";
                }
            }
            
            return errorMessage;
        }

        if (val.LessThan(MinValue, epsilon) || val.GreaterThan(MaxValue, epsilon))
            return $"Value out of range (the number must be between {MinValue.ToNumberString()} and {MaxValue.ToNumberString()})";

        return string.Empty;
    }
}
