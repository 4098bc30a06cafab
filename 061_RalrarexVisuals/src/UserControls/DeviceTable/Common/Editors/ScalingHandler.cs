/*
 * Converts between raw device numbers and displayed values with the linear rule display = raw *
 * gradient + offset and its inverse. Where a result does not fit, it is clamped to the target
 * type's limits. The gradient and offset come from the primary constructor and are shared by all
 * members. The public ScaleFromDisplay overloads run the private double inverse, then round or
 * narrow the result to long, ulong or float.
 */
using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public partial class ScalingHandler(decimal gradient, decimal offset)
{
    public double ScaleForDisplay<T>(T unscaled) => ScaleForDisplay<T>(unscaled, gradient, offset);

    public void ScaleFromDisplay(double scaled, out long unscaled)
    {
        try
        {
            var unscaledCore = ScaleFromDisplay(scaled, gradient, offset);
            // The result is rounded to the nearest whole raw value. Example: with gradient 0.1 and
            // offset 5, display 7.5 gives (7.5 - 5) / 0.1 = 25.
            unscaled = Convert.ToInt64(Math.Round(unscaledCore, digits: 0));
        }
        catch (OverflowException)
        {
            // When out of range, the sign of the display value times the sign of the gradient
            // picks the end; for example -1e30 with gradient 2 gives long.MinValue.
            unscaled = (Math.Sign(scaled) * Math.Sign(gradient) < 0) ? long.MinValue : long.MaxValue;
        }
    }

    public void ScaleFromDisplay(double scaled, out ulong unscaled)
    {
        try
        {
            var unscaledCore = ScaleFromDisplay(scaled, gradient, offset);
            // Negative or too-large results throw OverflowException; negative ones fall to zero,
            // too-large ones to MaxValue.
            unscaled = Convert.ToUInt64(Math.Round(unscaledCore, digits: 0));
        }
        catch (OverflowException)
        {
            unscaled = ScaleFromDisplay(scaled, gradient, offset) < 0 ? 0UL : ulong.MaxValue;
        }
    }

    public void ScaleFromDisplay(double scaled, out float unscaled)
    {
        unscaled = Convert.ToSingle(ScaleFromDisplay(scaled, gradient, offset));
        // Doubles beyond the float range become infinity on conversion. These are clamped to the
        // float limits with the same sign rule.
        if (float.IsInfinity(unscaled))
            unscaled = (Math.Sign(scaled) * Math.Sign(gradient) < 0) ? float.MinValue : float.MaxValue;
    }

    private static double ScaleFromDisplay(double scaled, decimal gradient, decimal offset)
    {
        // A zero gradient has no inverse, so every display value maps to zero.
        if (gradient == 0.0m)
            return 0.0;

        double unscaled;
        try
        {
            unscaled = (scaled - (double)offset) / (double)gradient;
        }
        catch (OverflowException)
        {
            return (Math.Sign(scaled) * Math.Sign(gradient) < 0) ? double.MinValue : double.MaxValue;
        }
        
        // A NaN quotient yields a raw value of zero.
        return double.IsNaN(unscaled) ? 0.0 : unscaled;
    }

    private static double ScaleULong(ulong ulongUnScaled, decimal gradient, decimal offset)
    {
        var unscaled = ulongUnScaled * (double)gradient + (double)offset;
        // Results above the ulong range are capped at ulong.MaxValue.
        return unscaled > (double)ulong.MaxValue ? ulong.MaxValue : unscaled;
    }

    private static double ScaleLong(long longUnScaled, decimal gradient, decimal offset)
    {
        var unscaled = longUnScaled * (double) gradient + (double)offset;
        // Results outside the long range clamp to a limit chosen by the sign of the raw value
        // times the sign of the gradient.
        return unscaled > long.MaxValue || unscaled < long.MinValue
            ? (Math.Sign(longUnScaled) * Math.Sign(gradient) < 0)
                ? long.MinValue
                : long.MaxValue
            : unscaled;
    }

    private static double ScaleFloat(float floatUnScaled, decimal gradient, decimal offset)
    {
        if (float.IsNaN(floatUnScaled))
            return double.NaN;
        // Infinity is scaled by the gradient alone, so a negative gradient flips its sign and the
        // offset is ignored.
        if (float.IsInfinity(floatUnScaled))
            return floatUnScaled * (float) gradient;

        return floatUnScaled.PreciseConvertToDouble() * (double)gradient + (double)offset;
    }
}
