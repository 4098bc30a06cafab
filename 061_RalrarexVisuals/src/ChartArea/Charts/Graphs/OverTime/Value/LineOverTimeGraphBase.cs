/*
 * Draws an over-time data source as a point line series. Each batch from the data source becomes
 * points placed at their acquisition times and kept in the shared pending list. Update then moves
 * them into the series in one call. The series is created in the constructor and is removed and
 * disposed on the UI thread by Dispose. Subclasses change the series style through
 * CustomizePointLineSeries and the handling of incoming data through DataSource_DataAdded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;
using Ralrarex.Visuals.ChartArea.Extensions;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.SeriesXY;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;

public class LineOverTimeGraphBase : OverTimeGraphBase, IValueOverTimeGraph
{
    private readonly PrimaryAxisY _axisY;

    protected PointLineSeries? PointSeries;

    #region Constructors (1)

    public LineOverTimeGraphBase(string title, ElvaRo.WPF.Charting.LanneRen lc,
        AxisX scrollingAxisX, PrimaryAxisY axisY, IOverTimeDataSource dataSource,
        Color color, ChartConfigurator chartConfigurator, IValueAnnotationBehaviour valueAnnotationBehaviour)
        : base(title, lc, scrollingAxisX, dataSource, valueAnnotationBehaviour)
    {
        // ChartConfigurator and Color must be set before InitializePointLineSeries, because it
        // calls the virtual CustomizePointLineSeries, which reads them. A subclass override
        // therefore runs here, before the subclass constructor body.
        ChartConfigurator = chartConfigurator;
        _axisY = axisY;
        Color = color;

        InitializePointLineSeries();

        if (valueAnnotationBehaviour is IPointSeriesValueAnnotationBehaviour pointSeriesValueAnnotationBehaviour)
            pointSeriesValueAnnotationBehaviour.SetPointSeries(PointSeries);
    }

    #endregion Constructors

    public Color Color { get; }
    protected ChartConfigurator ChartConfigurator { get; }

    public override void Dispose()
    {
        // The series is removed from the chart and disposed on the UI thread, and PointSeries is
        // null afterwards.
        ChartUtils.ExecuteOnUiThread(DisposePointLineSeries);
        base.Dispose();
    }

    public override void ResetData()
    {
        base.ResetData();
        ChartUtils.ExecuteOnUiThread(() => PointSeries?.Clear());
    }

    public IEnumerable<Point> GetValuesAsPoints()
    {
        var points = PointSeries.GetDataPoints();
        return GetPointsWithRelativeTimeInSec(points);
    }

    public Tuple<double, double>? GetYMinMax(double rangeXMin, double rangeXMax)
    {
        // A false result, taken as no data in the range, becomes null so callers can skip this
        // graph.
        var minmax = PointSeries!.GetMinMaxFromXRange(out var minY, out var maxY, rangeXMin, rangeXMax, false);

        if (minmax == false)
            return null;

        return new Tuple<double, double>(minY, maxY);
    }

    public override void Update()
    {
        lock (AddedPoints)
        {
            // Holding the lock keeps DataSource_DataAdded from adding points between the copy into
            // the series and the Clear, where they would be lost.
            PointSeries!.AddPoints(AddedPoints);
            AddedPoints.Clear();
        }
    }

    protected virtual void CustomizePointLineSeries()
    {
        ChartConfigurator.CustomizeAsLine(PointSeries!, Color, 3);
    }

    protected override void DataSource_DataAdded(IOverTimeDataSource sender, IEnumerable<OverTimeGraphData> data)
    {
        lock (AddedPoints)
        {
            foreach (var dataEntry in data)
            {
                var xValue = ScrollingAxisX.DateTimeToAxisValue(dataEntry.AcquisitionTime);
                var yValue = dataEntry.Value;

                AddedPoints.Add((new(xValue, yValue), Data.PointType.DataPoint));
            }
        }
    }

    #region Private Methods (2)

    private void InitializePointLineSeries()
    {
        PointSeries = new PointLineSeries(Lc.ViewXY, ScrollingAxisX, _axisY);
        Lc.ViewXY.PointLineSeries.Add(PointSeries);

        CustomizePointLineSeries();
    }

    private void DisposePointLineSeries()
    {
        Lc.ViewXY.PointLineSeries.Remove(PointSeries);
        PointSeries?.Dispose();
        PointSeries = null;
    }

    #endregion Private Methods
}
