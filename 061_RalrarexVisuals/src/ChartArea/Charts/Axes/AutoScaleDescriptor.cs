/*
 * Computes axis ranges once, at construction, from a data minimum and maximum. The linear range
 * widens the data span by a percentage on each side. If a width function is given, the linear
 * range is then padded evenly until it reaches the width that function asks for. The log range
 * bounds are powers of ten taken from the digit count of the minimum and maximum. Non-finite or
 * reversed input sets all four range properties to NaN.
 */
using System;
using Ralrarex.Common.Utils;
using MathNet.Numerics;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public class AutoScaleDescriptor
{
    /// <summary>
    /// Called once with each linear bound; the larger of the two results is the minimum width the
    /// linear range must reach. When null, no padding is applied.
    /// </summary>
    private readonly Func<double, double> _getMinLinearRangeWidthFunc;
    private readonly double _percentageLowerOffsetLinearScale;
    private readonly double _percentageUpperOffsetLinearScale;

    /// <summary>
    /// Uses one percentage for both sides; with the default of 10, each side grows by a tenth of
    /// the data span.
    /// </summary>
    public AutoScaleDescriptor(double minValue, double maxValue, Func<double, double> getMinLinearRangeWidthFunc, double percentageOffsetLinearScale = 10)
        : this(
            minValue, maxValue, percentageOffsetLinearScale, percentageOffsetLinearScale,
            getMinLinearRangeWidthFunc)
    {
    }

    public AutoScaleDescriptor(double minValue, double maxValue, double percentageLowerOffsetLinearScale,
        double percentageUpperOffsetLinearScale, Func<double, double> getMinLinearRangeWidthFunc)
    {
        // Stored as a fraction, so an argument of 10 becomes 0.1.
        _percentageLowerOffsetLinearScale = percentageLowerOffsetLinearScale / 100;
        _percentageUpperOffsetLinearScale = percentageUpperOffsetLinearScale / 100;

        MinValue = minValue;
        MaxValue = maxValue;

        _getMinLinearRangeWidthFunc = getMinLinearRangeWidthFunc;
        // Must run last, because the Calc methods read the fractions, the values and the width
        // function assigned above.
        SetRanges();
    }

    public double MinValue { get; }

    public double MaxValue { get; }

    public double MinRangeForLinearScale { get; private set; }

    public double MaxRangeForLinearScale { get; private set; }

    public double MinRangeForLogScale { get; private set; }

    public double MaxRangeForLogScale { get; private set; }

    private void SetRanges()
    {
        if (!ValidateInputValues())
        {
            return;
        }

        // With MinValue 0, MaxValue 100 and 10 percent on each side, this gives -10 and 110.
        var minRangeValue = CalcMinRangeForLinearScale();
        var maxRangeValue = CalcMaxRangeForLinearScale();

        // Try to meet the minimum range width for linear scale
        PadRangeValues(ref minRangeValue, ref maxRangeValue);

        MinRangeForLinearScale = minRangeValue;
        MaxRangeForLinearScale = maxRangeValue;

        // The log bounds come from the raw MinValue and MaxValue, not from the offset or padded
        // linear bounds.
        MinRangeForLogScale = CalcMinRangeForLogScale();
        MaxRangeForLogScale = CalcMaxRangeForLogScale();
    }

    /// <summary>
    /// Equal values pass this check and give a zero-span linear range, which only padding can
    /// widen.
    /// </summary>
    private bool ValidateInputValues()
    {
        var result = Precision.IsFinite(MinValue) && Precision.IsFinite(MaxValue) && MinValue <= MaxValue;

        if (!result)
        {
            MinRangeForLinearScale = double.NaN;
            MaxRangeForLinearScale = double.NaN;

            MinRangeForLogScale = double.NaN;
            MaxRangeForLogScale = double.NaN;
        }

        return result;
    }

    private void PadRangeValues(ref double minRangeValue, ref double maxRangeValue)
    {
        if (_getMinLinearRangeWidthFunc == null)
        {
            return;
        }

        // Example: the range -10..110 is 120 wide; if the function returns 200, padding is 80 and
        // the range becomes -50..150. A range already wide enough gives padding of zero or less
        // and is left unchanged.
        var padding = Math.Max(_getMinLinearRangeWidthFunc(minRangeValue), _getMinLinearRangeWidthFunc(maxRangeValue)) - (maxRangeValue - minRangeValue);

        if (padding > 0 && Precision.IsFinite(padding))
        {
            minRangeValue = minRangeValue - padding / 2;
            maxRangeValue = maxRangeValue + padding / 2;
        }
    }

    private double CalcMinRangeForLinearScale()
    {
        var lowerOffset = (MaxValue - MinValue) * _percentageLowerOffsetLinearScale;
        return (MinValue - lowerOffset).RoundToSignificantDigits(15);
    }

    private double CalcMaxRangeForLinearScale()
    {
        var upperOffset = (MaxValue - MinValue) * _percentageUpperOffsetLinearScale;
        return (MaxValue + upperOffset).RoundToSignificantDigits(15);
    }

    /// <summary>
    /// Picks the largest power of ten not above a positive value, for example 250 gives 100. For other
    /// values it uses the number of characters in the rounded value. A minus sign counts as a character.
    /// </summary>
    private double CalcMinRangeForLogScale()
    {
        // For MinValue 0 the string is "0", so the result is 10^0 = 1; for -5 the string is "-5",
        // so the result is 10.
        var characteristicMinValue = MinValue > 0 ? Math.Floor(Math.Log10(MinValue)) + 1 : MinValue.ToString("0").Length;
        return Math.Pow(10, characteristicMinValue - 1);
    }

    private double CalcMaxRangeForLogScale()
    {
        // The rounded value's length is used directly as the exponent, so 250 ("250") gives 1000,
        // and 999.6 rounds to "1000", giving 10000.
        var characteristicMaxValue = MaxValue.ToString("0").Length;
        return Math.Pow(10, characteristicMaxValue);
    }
}
