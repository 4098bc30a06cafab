/*
 * Maps a number onto a color by blending the two stops that bracket it. Points outside the stop
 * range take the color of the nearest end stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Ralrarex.Visuals.Utils
{
    public class LinearColorGradient
    {
        public ICollection<LinearColorGradientStop> Colors { get; set; }

        /// <summary>
        ///     Computes the color value for a specific gradient point with a value between 0..1
        /// </summary>
        public Color GetColor(double point)
        {
            //get left and right stops
            var leftColorStop = Colors.Where(x => x.Point <= point).OrderBy(x => point - x.Point).FirstOrDefault();
            // The right stop excludes the left stop by reference. A point lying exactly on a stop
            // is therefore never paired with that same stop.
            var rightColorStop =
                Colors.Where(x => x.Point >= point).OrderBy(x => x.Point - point).FirstOrDefault(x => x != leftColorStop);

            // Both stops are null only when Colors is empty, and then the result is transparent.
            if (leftColorStop == null && rightColorStop == null)
            {
                return System.Windows.Media.Colors.Transparent;
            }

            // A point below every stop takes the lowest stop's color.
            if (leftColorStop == null)
            {
                return rightColorStop.Color;
            }

            // A point above every stop, or exactly on the highest one, takes that stop's color.
            if (rightColorStop == null)
            {
                return leftColorStop.Color;
            }

            var dMinMax = rightColorStop.Point - leftColorStop.Point;
            // Two distinct stops at the same Point give a zero span; the left color is used
            // instead of dividing by zero.
            if (dMinMax == 0)
            {
                return leftColorStop.Color;
            }
            // Example: stops at 0.2 (R 255) and 0.6 (R 55), point 0.3: span 0.4, percentLeft
            // (0.6-0.3)/0.4 = 0.75, percentRight 0.25, R = 255*0.75 + 55*0.25 = 205.
            var percentLeft = (rightColorStop.Point - point) / dMinMax;
            var percentRight = 1.0 - percentLeft;

            // The weights lie in 0..1 and sum to 1, so each blended channel stays within 0..255
            // and the byte conversion does not overflow.
            var A = Convert.ToByte(Math.Round(leftColorStop.Color.A * percentLeft + rightColorStop.Color.A * percentRight));
            var R = Convert.ToByte(Math.Round(leftColorStop.Color.R * percentLeft + rightColorStop.Color.R * percentRight));
            var G = Convert.ToByte(Math.Round(leftColorStop.Color.G * percentLeft + rightColorStop.Color.G * percentRight));
            var B = Convert.ToByte(Math.Round(leftColorStop.Color.B * percentLeft + rightColorStop.Color.B * percentRight));

            return Color.FromArgb(A, R, G, B);
        }
    }

    public class LinearColorGradientStop
    {
        public double Point { get; set; }

        public Color Color { get; set; }
    }
}
