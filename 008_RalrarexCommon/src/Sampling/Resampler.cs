/*
 * Turns boolean samples into a step outline for drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Sampling
{
    public static class Resampler
    {
        /// <summary>
        /// Each change of Y gets two points at the midpoint X, old value then new, forming a
        /// vertical edge; bCloseArea adds false points so a true run meets the baseline. Example:
        /// (0,F),(2,T),(4,T) with bCloseArea gives (0,F),(1,F),(1,T),(4,T),(4,F). With one input
        /// sample, the first and last points are both that sample.
        /// </summary>
        public static Sample<double, bool>[] MakeRectSignal(Sample<double, bool>[] s0, bool bCloseArea)
        {
            int n = s0.Length;

            if (n == 0)
            {
                return Array.Empty<Sample<double, bool>>();
            }

            var samples = new List<Sample<double, bool>>();

            if (bCloseArea && s0[0].Y)
            {
                samples.Add(new Sample<double, bool>(s0[0].X, false));
            }

            samples.Add(new Sample<double, bool>(s0[0].X, s0[0].Y));

            for (int i = 1; i < (n - 1); ++i)
            {
                if (s0[i].Y != s0[i - 1].Y)
                {
                    double x = 0.5 * (s0[i].X + s0[(i - 1)].X); //take half point between for easiness
                    samples.Add(new Sample<double, bool>(x, s0[(i - 1)].Y));
                    samples.Add(new Sample<double, bool>(x, s0[i].Y));
                }
            }

            samples.Add(new Sample<double, bool>(s0[n - 1].X, s0[n - 1].Y));

            if (bCloseArea)
            {
                Sample<double, bool> laststate = samples.Last();
                if (laststate.Y)
                {
                    samples.Add(new Sample<double, bool>(laststate.X, false));
                }
            }

            return samples.ToArray();
        }
    }
}
