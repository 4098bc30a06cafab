/*
 * Converts between a device's raw value and its displayed value with a linear rule: displayed =
 * raw × gradient + offset, and raw = (displayed − offset) / gradient. The gradient and offset are
 * fixed as decimals at construction and cast to double or float for each calculation. The public
 * `ScaleFromDisplay` overloads run the shared static inverse and then narrow to long, ulong or
 * float. When the result does not fit, they clamp to that type's limits instead of throwing. The
 * private Scale and Unscale helpers apply the same rule per raw type.
 */
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public partial class ScalingHandler
    {
        private readonly decimal _gradient;
        private readonly decimal _offset;

        public ScalingHandler(decimal gradient, decimal offset)
        {
            _gradient = gradient;
            _offset = offset;
        }

        public double ScaleForDisplay<T>(T unscaled)
        {
            return ScaleForDisplay(unscaled, _gradient, _offset);
        }

        public void ScaleFromDisplay(double scaled, out long unscaled)
        {
            try
            {
                // With gradient 2 and offset 10, a display value of 30 gives (30 − 10) / 2 = 10.
                // `Math.Round` rounds halves to even, so 2.5 becomes 2.
                var wholeValue = ScaleFromDisplay(scaled, _gradient, _offset);
                unscaled = Convert.ToInt64(Math.Round(wholeValue));
            }
            catch (OverflowException)
            {
                // `Convert.ToInt64` throws past the long range. The sign of `scaled` times the
                // sign of `_gradient` picks the bound, for example scaled −1e30 with gradient 2
                // gives `long.MinValue`.
                unscaled = Math.Sign(scaled) * Math.Sign(_gradient) < 0 ? long.MinValue : long.MaxValue;
            }
        }

        public void ScaleFromDisplay(double scaled, out ulong unscaled)
        {
            try
            {
                var wholeValue = ScaleFromDisplay(scaled, _gradient, _offset);
                // A result of about −0.4 rounds to 0 and converts without error.
                unscaled = Convert.ToUInt64(Math.Round(wholeValue));
            }
            catch (OverflowException)
            {
                // A negative result clamps to zero, a too-large one to ulong.MaxValue.
                unscaled = ScaleFromDisplay(scaled, _gradient, _offset) < 0 ? 0UL : ulong.MaxValue;
            }
        }

        public void ScaleFromDisplay(double scaled, out float unscaled)
        {
            // `Convert.ToSingle` yields infinity for doubles beyond the float range, and such a
            // result is clamped by the same sign rule.
            unscaled = Convert.ToSingle(ScaleFromDisplay(scaled, _gradient, _offset));

            if (float.IsInfinity(unscaled))
            {
                unscaled = Math.Sign(scaled) * Math.Sign(_gradient) < 0 ? float.MinValue : float.MaxValue;
            }
        }

        private static double ScaleFromDisplay(double scaled, decimal gradient, decimal offset)
        {
            // A zero gradient has no inverse, so every display value maps back to 0.
            if (gradient == decimal.Zero)
            {
                return 0;
            }

            double result;
            try
            {
                result = ((double) scaled - (double) offset)/(double) gradient;
            }
            catch (OverflowException)
            {
                return Math.Sign(scaled) * Math.Sign(gradient) < 0 ? double.MinValue : double.MaxValue;
            }

            // A NaN result, for example from a NaN display value, is reported as 0.
            return double.IsNaN(result) ? 0 : result;
        }

        private static double ScaleULong(ulong ulongUnScaled, decimal gradient, decimal offset)
        {
            var result = ulongUnScaled*(double) gradient + (double) offset;

            // Results above `ulong.MaxValue` are capped there; no lower bound is applied.
            return result > ulong.MaxValue ? ulong.MaxValue : result;
        }

        private static double ScaleLong(long longUnScaled, decimal gradient, decimal offset)
        {
            var result = longUnScaled*(double) gradient + (double) offset;

            // Outside the long range, the signs of the raw value and the gradient pick the bound.
            // For example, raw −5 with gradient −1e20 gives 5e20, which is clamped to
            // `long.MaxValue`.
            return result > long.MaxValue || result < long.MinValue
                ? Math.Sign(longUnScaled) * Math.Sign(gradient) < 0 ? long.MinValue : long.MaxValue
                : result;
        }

        private static double ScaleFloat(float floatUnScaled, decimal gradient, decimal offset)
        {
            // A NaN raw value displays as 0.
            if (float.IsNaN(floatUnScaled))
            {
                return 0;
            }

            // Computed in float precision, so large gradients can overflow to infinity, which is
            // then clamped below.
            var result = floatUnScaled*(float) gradient + (float) offset;

            if (float.IsInfinity(result))
            {
                return Math.Sign(floatUnScaled)*Math.Sign(gradient) < 0 ? float.MinValue : float.MaxValue;
            }

            return result;
        }

        private static object UnscaleULong(ulong ulongScaled, decimal gradient, decimal offset)
        {
            try
            {
                // `Convert.ToUInt64` of a double rounds to the nearest integer, and any overflow
                // returns `ulong.MaxValue`.
                return Convert.ToUInt64(((double) ulongScaled - (double) offset)/(double) gradient);
            }
            catch (OverflowException)
            {
                return ulong.MaxValue;
            }
        }

        private static object UnscaleLong(long longScaled, decimal gradient, decimal offset)
        {
            try
            {
                return Convert.ToInt64(((double) longScaled - (double) offset)/(double) gradient);
            }
            catch (OverflowException)
            {
                return Math.Sign(longScaled) * Math.Sign(gradient) < 0 ? long.MinValue : long.MaxValue;
            }
        }

        private static object UnscaleFloat(float floatScaled, decimal gradient, decimal offset)
        {
            // Float arithmetic; an infinite quotient is clamped to `float.MinValue` or
            // `float.MaxValue` by the signs of the result and the gradient.
            var result = (floatScaled - (float) offset)/(float) gradient;

            return float.IsInfinity(result)
                ? Math.Sign(result) * Math.Sign(gradient) < 0 ? float.MinValue : float.MaxValue
                : result;
        }
    }
}
