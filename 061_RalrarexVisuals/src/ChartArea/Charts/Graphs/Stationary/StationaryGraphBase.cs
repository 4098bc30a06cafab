/*
 * Shared base for stationary graphs. The constructor stores the chart objects and adds one
 * PointLineSeries to the view, and DataChanged events from the data source replace that series'
 * points. StartRefreshTrigger attaches the handler and starts the source, and StopRefreshTrigger
 * undoes both. Dispose sets IsDisposed before it releases the source and the series, so later
 * updates are dropped. Range queries and point export read from the series, not from the source.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.Stationary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    using ElvaRo.WPF.Charting;
    using ElvaRo.WPF.Charting.Axes;
    using ElvaRo.WPF.Charting.SeriesXY;

    using Ralrarex.Visuals.ChartArea.Extensions;

    using DataSources.Stationary.Lines;

    public abstract class StationaryGraphBase : IStationaryGraph
    {
        /// <summary>
        /// Private; a subclass that needs a narrower source type keeps its own reference.
        /// </summary>
        private readonly IStationaryDataSource _dataSource;
        protected readonly AxisX AxisX;
        protected readonly AxisY AxisY;
        protected readonly ChartConfigurator ChartConfigurator;
        protected readonly Color Color;
        protected readonly LanneRen Lc;
        /// <summary>
        /// Checked inside the update delegates and set at the very start of Dispose.
        /// </summary>
        protected bool IsDisposed;
        protected PointLineSeries PointSeries;

        protected StationaryGraphBase(
            string title,
            LanneRen lc,
            AxisX axisX,
            AxisY axisY,
            IStationaryDataSource dataSource,
            Color color,
            ChartConfigurator chartConfigurator)
        {
            Title = title;
            Lc = lc;
            AxisX = axisX;
            AxisY = axisY;
            _dataSource = dataSource;
            Color = color;
            ChartConfigurator = chartConfigurator;
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                PointSeries = new PointLineSeries(Lc.ViewXY, AxisX, AxisY);
                Lc.ViewXY.PointLineSeries.Add(PointSeries);
                Lc.EndUpdate();
            });
        }

        public string Title { get; }

        public void StartRefreshTrigger()
        {
            // Detaching first means repeated starts leave a single subscription.
            _dataSource.DataChanged -= DataSource_DataChanged;
            _dataSource.DataChanged += DataSource_DataChanged;
            _dataSource.StartRefreshTrigger();
        }

        public void StopRefreshTrigger()
        {
            _dataSource.StopRefreshTrigger();
            _dataSource.DataChanged -= DataSource_DataChanged;
        }

        public virtual void Dispose()
        {
            IsDisposed = true;
            _dataSource.DataChanged -= DataSource_DataChanged;
            _dataSource.Dispose();
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                Lc.ViewXY.PointLineSeries.Remove(PointSeries);
                PointSeries.Dispose();
                Lc.EndUpdate();
            });
        }

        public Tuple<double, double> GetYMinMax(double rangeXMin, double rangeXMax)
        {
            // Returns null, not a tuple, when GetMinMaxFromXRange reports no result for the X
            // range.
            if (PointSeries.GetMinMaxFromXRange(out double minY, out double maxY, rangeXMin, rangeXMax) == false)
            {
                return null;
            }
            return Tuple.Create(minY, maxY);
        }

        public IEnumerable<Point> GetValuesAsPoints()
        {
            return PointSeries.GetDataPoints();
        }

        /// <summary>
        /// Subclasses may override this to plot something other than the event's points.
        /// </summary>
        protected virtual void DataSource_DataChanged(object sender, IEnumerable<Point> points)
        {
            UpdatePointSeries(points);
        }

        protected void UpdatePointSeries(IEnumerable<Point> points)
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                // Skips the update if the graph was disposed by the time the delegate runs.
                if (IsDisposed)
                {
                    return;
                }
                Lc.BeginUpdate();
                PointSeries.Points = points
                    .Select(point => new SeriesPoint(point.X, point.Y))
                    .ToArray();
                // Only these source types get their X values rescaled onto the axis; the maximum X
                // is read after the new points are assigned.
                if (_dataSource is BlobLineDataSource
                    || _dataSource is ThreePointStationaryDataSource<long?>
                    || _dataSource is ThreePointStationaryDataSource<ulong?>)
                {
                    PointSeries.GetXMinMax(out double _, out double maxX);
                    StretchXValuesToMeasurementRange(maxX);
                }
                Lc.EndUpdate();
            });
        }

        private void StretchXValuesToMeasurementRange(double xMax)
        {
            // Maps 0..xMax linearly onto AxisX.Minimum..Maximum; with an axis of 10..110 and xMax
            // 50 the factor is 2, so x = 0 becomes 10 and x = 50 becomes 110.
            double factor = (AxisX.Maximum - AxisX.Minimum) / xMax;
            for (int i = 0; i < PointSeries.Points.Length; i++)
            {
                PointSeries.Points[i].X *= factor;
                PointSeries.Points[i].X += AxisX.Minimum;
            }
        }
    }
}
