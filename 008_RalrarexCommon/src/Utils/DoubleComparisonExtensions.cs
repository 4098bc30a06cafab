using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Comparisons of doubles that treat a difference within a tolerance as none.
    /// </summary>
    public static class DoubleComparisonExtensions
    {
        /// <summary>
        /// The tolerance of a comparison: a difference below 10^-digits counts as none.
        /// </summary>
        public class Epsilon
        {
            public Epsilon(int digits)
            {
                Value = Math.Pow(10, -digits);
            }

            public double Value { get; }
        }

        public static bool Equal(this double value, double other, Epsilon epsilon)
        {
            return Math.Abs(value - other) < epsilon.Value;
        }

        public static bool LessThan(this double value, double other, Epsilon epsilon)
        {
            return value < other - epsilon.Value;
        }

        public static bool GreaterThan(this double value, double other, Epsilon epsilon)
        {
            return value > other + epsilon.Value;
        }
    }
}
