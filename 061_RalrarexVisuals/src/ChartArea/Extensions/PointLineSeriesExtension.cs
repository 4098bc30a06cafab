/*
 * Adds helpers to a charting library's point-line series that tag each point with a PointType, so
 * artificial points can sit among the data points. Break appends a NaN point at the last point's X
 * through BreakOn and AddPoint. Both single and batch adds go through the series' own AddPoints.
 * GetDataPoints removes the artificial points again when the series is read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using ElvaRo.WPF.Charting.SeriesXY;

namespace Ralrarex.Visuals.ChartArea.Extensions
{
    public static class PointLineSeriesExtension
    {
        public static bool IsEmpty(this PointLineSeries series)
        {
            return !series.Points.Any();
        }

        /// <summary>
        /// Adds nothing and returns false on an empty series. Otherwise the marker shares the last
        /// X: a last point at X=4.2 gets a (4.2, NaN) point after it.
        /// </summary>
        public static bool Break(this PointLineSeries series)
        {
            if (series.IsEmpty() ||
                series.PointCount == 0)
            {
                return false;
            }

            int lastPointIndex = series.PointCount - 1;
            double lastX = series.Points[lastPointIndex].X;
            series.BreakOn(lastX);

            return true;
        }

        public static int BreakOn(this PointLineSeries series, double xValue)
        {
            return series.AddPoint(xValue, double.NaN, PointType.ArtificialPoint);
        }

        public static int AddPoint(this PointLineSeries series, double xValue, double yValue, PointType type)
        {
            var p = new ElvaRo.WPF.Charting.SeriesPoint(xValue, yValue) { Tag = type };

            return series.AddPoints(new[] { p }, false);
        }

        public static int AddPoints(this PointLineSeries series,
            IEnumerable<(Point point, PointType type)> points)
        {
            var enumerated = points
                .Select(x => new ElvaRo.WPF.Charting.SeriesPoint(x.point.X, x.point.Y) { Tag = x.type })
                .ToArray();

            return series.AddPoints(enumerated, false);
        }

        public static IEnumerable<Point> GetDataPoints(this PointLineSeries series)
        {
            // Reads only the first PointCount entries of Points and copies the result into an
            // array.
            if (series.PointCount == 0)
            {
                return Array.Empty<Point>();
            }

            return series.Points
                .Take(series.PointCount)
                .Where(IsDataPointType)
                .Select(x => new Point(x.X, x.Y))
                .ToArray();
        }

        private static bool IsDataPointType(ElvaRo.WPF.Charting.SeriesPoint arg)
        {
            // A point with no PointType tag counts as data. A PointType value other than the two
            // named ones throws ArgumentOutOfRangeException.
            return arg.Tag is not PointType type || type switch
            {
                PointType.DataPoint => true,
                PointType.ArtificialPoint => false,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
