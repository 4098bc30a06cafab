// Stands in for the ElvaRo WPF charting library's point-line series (not served by any registry
// here). It keeps the points it is given, answers from them, and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.EventMarkers;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.SeriesXY
{
    /// <summary>
    /// A line through points given with their X and Y values, in the order they were added.
    /// </summary>
    public class PointLineSeries : SeriesBaseXY
    {
        private SeriesPoint[] _points = Array.Empty<SeriesPoint>();

        public PointLineSeries()
        {
        }

        public PointLineSeries(ViewXY owner, AxisX axisX, AxisY axisY) : base(owner, axisX, axisY)
        {
        }

        /// <summary>
        /// The points; the first <see cref="PointCount"/> entries are in use.
        /// </summary>
        public SeriesPoint[] Points
        {
            get => _points;
            set
            {
                _points = value ?? Array.Empty<SeriesPoint>();
                PointCount = _points.Length;
            }
        }

        public int PointCount { get; private set; }

        public LineStyle LineStyle { get; set; } = new LineStyle();

        public PointShapeStyle PointStyle { get; set; } = new PointShapeStyle();

        public bool LineVisible { get; set; } = true;

        public bool PointsVisible { get; set; }

        public DataBreakingOptions DataBreaking { get; } = new DataBreakingOptions();

        public bool ScrollingStabilizing { get; set; }

        public bool LimitYToStackSegment { get; set; }

        public List<SeriesEventMarker> SeriesEventMarkers { get; } = new List<SeriesEventMarker>();

        /// <summary>
        /// Appends the points; returns the number of points the series holds then.
        /// </summary>
        public int AddPoints(SeriesPoint[] points, bool invalidateChart)
        {
            if (points == null || points.Length == 0)
            {
                return PointCount;
            }

            var all = new SeriesPoint[PointCount + points.Length];
            Array.Copy(_points, all, PointCount);
            Array.Copy(points, 0, all, PointCount, points.Length);
            Points = all;
            return PointCount;
        }

        /// <summary>
        /// Replaces the points by the pairs of x and y values.
        /// </summary>
        public void SetValues(double[] xValues, double[] yValues)
        {
            Points = xValues.Zip(yValues, (x, y) => new SeriesPoint(x, y)).ToArray();
        }

        /// <summary>
        /// Removes the points whose X is smaller than xValue; returns how many were removed.
        /// </summary>
        public int DeletePointsBeforeX(double xValue)
        {
            var kept = UsedPoints().Where(p => p.X >= xValue).ToArray();
            var removed = PointCount - kept.Length;
            Points = kept;
            return removed;
        }

        public void Clear()
        {
            Points = Array.Empty<SeriesPoint>();
        }

        /// <summary>
        /// Has the chart take changed points into use; the stand-in reads its points as they are.
        /// </summary>
        public void InvalidateData()
        {
        }

        /// <summary>
        /// Tells whether a point of the control lies on the drawn line. The stand-in draws no line,
        /// so no point does.
        /// </summary>
        public bool IsPositionOver(int x, int y)
        {
            return false;
        }

        /// <summary>
        /// Finds the data point drawn nearest to a point of the control. The stand-in draws no
        /// point, so none is found.
        /// </summary>
        public bool SolveNearestDataPointByCoord(int x, int y, out double xValue, out double yValue, out int pointIndex)
        {
            xValue = double.NaN;
            yValue = double.NaN;
            pointIndex = -1;
            return false;
        }

        /// <summary>
        /// The smallest and largest X value; false when the series holds no point.
        /// </summary>
        public bool GetXMinMax(out double min, out double max)
        {
            var range = GetXRange();
            min = range?.Min ?? double.NaN;
            max = range?.Max ?? double.NaN;
            return range.HasValue;
        }

        /// <summary>
        /// The smallest and largest Y value of the points whose X lies in the given range; false
        /// when there is none. Points whose Y is the data-breaking value count only if so asked.
        /// </summary>
        public bool GetMinMaxFromXRange(out double minY, out double maxY, double xMin, double xMax, bool includeBreakValues = false)
        {
            var range = GetYRange(Math.Min(xMin, xMax), Math.Max(xMin, xMax), includeBreakValues);
            minY = range?.Min ?? double.NaN;
            maxY = range?.Max ?? double.NaN;
            return range.HasValue;
        }

        /// <summary>
        /// The Y value of the line at xValue, between the two points around it; where points share
        /// that X, YMin and YMax span their values.
        /// </summary>
        public LineSeriesValueSolveResult SolveYValueAtXValue(double xValue)
        {
            var points = UsedPoints().Where(p => !double.IsNaN(p.Y)).OrderBy(p => p.X).ToList();
            if (points.Count == 0)
            {
                return new LineSeriesValueSolveResult(LineSeriesSolveStatus.NoPoints, double.NaN, double.NaN);
            }

            if (xValue < points[0].X || xValue > points[points.Count - 1].X)
            {
                return new LineSeriesValueSolveResult(LineSeriesSolveStatus.OutOfRange, double.NaN, double.NaN);
            }

            var atX = points.Where(p => p.X.Equals(xValue)).Select(p => p.Y).ToList();
            if (atX.Count > 0)
            {
                return new LineSeriesValueSolveResult(LineSeriesSolveStatus.OK, atX.Min(), atX.Max());
            }

            var right = points.FindIndex(p => p.X > xValue);
            var before = points[right - 1];
            var after = points[right];
            var y = before.Y + (after.Y - before.Y) * (xValue - before.X) / (after.X - before.X);
            return new LineSeriesValueSolveResult(LineSeriesSolveStatus.OK, y, y);
        }

        internal override (double Min, double Max)? GetXRange()
        {
            var xs = UsedPoints().Select(p => p.X).Where(x => !double.IsNaN(x)).ToList();
            return xs.Count == 0 ? null : (xs.Min(), xs.Max());
        }

        internal override (double Min, double Max)? GetYRange(double xMin, double xMax)
        {
            return GetYRange(xMin, xMax, false);
        }

        private (double Min, double Max)? GetYRange(double xMin, double xMax, bool includeBreakValues)
        {
            var ys = UsedPoints()
                .Where(p => p.X >= xMin && p.X <= xMax && !double.IsNaN(p.Y) && (includeBreakValues || !IsBreak(p.Y)))
                .Select(p => p.Y)
                .ToList();
            return ys.Count == 0 ? null : (ys.Min(), ys.Max());
        }

        private bool IsBreak(double y)
        {
            return DataBreaking.Enabled && y.Equals(DataBreaking.Value);
        }

        private IEnumerable<SeriesPoint> UsedPoints()
        {
            return _points.Take(PointCount);
        }
    }

    /// <summary>
    /// The Y span a series has at one X value.
    /// </summary>
    public readonly struct LineSeriesValueSolveResult
    {
        public LineSeriesValueSolveResult(LineSeriesSolveStatus solveStatus, double yMin, double yMax)
        {
            SolveStatus = solveStatus;
            YMin = yMin;
            YMax = yMax;
        }

        public LineSeriesSolveStatus SolveStatus { get; }

        public double YMin { get; }

        public double YMax { get; }
    }

    /// <summary>
    /// A Y value at which the line is broken (drawn with a gap).
    /// </summary>
    public class DataBreakingOptions
    {
        public bool Enabled { get; set; }

        public double Value { get; set; } = double.NaN;
    }
}
