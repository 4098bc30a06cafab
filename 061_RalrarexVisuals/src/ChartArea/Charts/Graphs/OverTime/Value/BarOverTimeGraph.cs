/*
 * Turns the values of an over-time data source into vertical bars drawn from each value down to
 * zero. Incoming data is only buffered at first. On each timer tick, everything buffered since the
 * previous tick becomes one point that holds the largest value and is placed at the tick time, not
 * at the acquisition times. Update is called from outside: its first call starts that timer, and
 * each call turns pending points into bars. ResetData and Dispose clear or tear down the chart
 * series on the UI thread.
 */
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.SeriesXY;
using Ralrarex.Common.Logging;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;
using Timer = Ralrarex.Common.Utils.Timer;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;

public class BarOverTimeGraph : OverTimeGraphBase, IValueOverTimeGraph
{
    /// <summary>
    /// Every bar drawn so far. Each Update reassigns this whole list to the series, so it has to be
    /// cleared together with the series.
    /// </summary>
    private readonly List<SegmentLine> _allLines = new();
    private readonly List<OverTimeGraphData> _dataBuffer = new();
    /// <summary>
    /// Ticks every refreshTimeMs but is only started by the first Update call, so no bars are built
    /// before that.
    /// </summary>
    private readonly ITimer _duplicateChartRefreshTrigger;
    private bool _isDisposed;
    private LineCollection _lineSeries = null!;

    public BarOverTimeGraph(string title, LanneRen lc, AxisX scrollingAxisX, AxisY axisY,
        double refreshTimeMs, IOverTimeDataSource dataSource, Color color, ChartConfigurator chartConfigurator)
        : base(title, lc, scrollingAxisX, dataSource, new LineCollectionAnnotationBehaviour(lc, chartConfigurator, scrollingAxisX, axisY))
    {
        Color = color;

        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            _lineSeries = new LineCollection(Lc.ViewXY, scrollingAxisX, axisY);
            Lc.ViewXY.LineCollections.Add(_lineSeries);
            chartConfigurator.CustomizeAsBarLine(_lineSeries, Color);
            Lc.EndUpdate();
        });

        _duplicateChartRefreshTrigger = new Timer(refreshTimeMs);
        _duplicateChartRefreshTrigger.Elapsed += ExtractAddedPointOutOfDataBuffer;

        // The annotation behaviour was created in the base constructor call, before the line
        // collection existed, so it is handed the collection created above here.
        if (ValueAnnotationBehaviour is ILineCollectionValueAnnotationBehaviour lineCollectionAnnotationBehaviour)
            lineCollectionAnnotationBehaviour.SetLineCollection(_lineSeries);
    }

    public Color Color { get; }

    public override void Dispose()
    {
        // Set first so that an Update arriving during teardown logs and returns instead of
        // restarting the timer.
        _isDisposed = true;
        _duplicateChartRefreshTrigger.Stop();
        _duplicateChartRefreshTrigger.Elapsed -= ExtractAddedPointOutOfDataBuffer;
        _duplicateChartRefreshTrigger.Dispose();
        base.Dispose();

        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            Lc.ViewXY.LineCollections.Remove(_lineSeries);
            _lineSeries.Dispose();
            Lc.EndUpdate();
        });
    }

    public override void ResetData()
    {
        base.ResetData();
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lineSeries.Clear();
            // Without clearing this history, the next Update would put every old bar back into the
            // series.
            _allLines.Clear();
        });
    }

    public IEnumerable<Point> GetValuesAsPoints()
    {
        // Each bar runs from its value (A end) to zero (B end), so the A end is the value whatever
        // its sign.
        var points = from line in _lineSeries.Lines
                     let firstEndY = line.AY
                     let secondEndY = line.BY
                     let xValue = line.AX
                     let yValue = firstEndY
                     select new Point(xValue, yValue);

        return GetPointsWithRelativeTimeInSec(points);
    }

    public Tuple<double, double>? GetYMinMax(double rangeXMin, double rangeXMax)
    {
        // Only the value end of each bar counts, so the zero baseline does not widen the range.
        // Bars exactly on either bound are left out, and no bar in range gives null.
        var yValues = _lineSeries.Lines
            .Where(seriesLine => seriesLine.AX > rangeXMin && seriesLine.AX < rangeXMax)
            .Select(seriesLine => seriesLine.AY)
            .ToList();
        if (yValues.Any() == false)
            return null;
        return new Tuple<double, double>(yValues.Min(), yValues.Max());
    }

    public override void Update()
    {
        if (_isDisposed)
        {
            Logger.Debug("Tried to update graph for disposed object.");
            return;
        }

        if (_duplicateChartRefreshTrigger.IsEnabled == false)
        {
            _duplicateChartRefreshTrigger.Start();
        }

        lock (AddedPoints)
        {
            if (AddedPoints.Any() == false)
            {
                return;
            }

            // Each pending point becomes a bar appended to the history, and the series receives a
            // fresh array of all bars, not just the new ones.
            foreach (var segmentLine in AddedPoints.Select(x => GenerateSegmentLineFromPoint(x.point)))
            {
                _allLines.Add(segmentLine);
            }

            _lineSeries.Lines = _allLines.ToArray();
            AddedPoints.Clear();
        }
    }

    protected override void DataSource_DataAdded(IOverTimeDataSource sender,
        IEnumerable<OverTimeGraphData> data)
    {
        lock (_dataBuffer)
        {
            _dataBuffer.AddRange(data);
        }
    }

    #region Private Methods (3)

    private void ExtractAddedPointOutOfDataBuffer(object? sender, ElapsedEventArgs args)
    {
        try
        {
            // While the handler runs, further Elapsed events find no subscriber and are dropped.
            // The finally block resubscribes even after the empty-buffer return or an exception.
            _duplicateChartRefreshTrigger.Elapsed -= ExtractAddedPointOutOfDataBuffer;

            lock (_dataBuffer)
            {
                if (_dataBuffer.Any() == false)
                {
                    return;
                }

                // Example: values 3, 7 and 5 buffered since the last tick give one bar of height 7
                // at the current time.
                var maxValue = _dataBuffer.Max(data => data.Value);
                var xValue = ScrollingAxisX.DateTimeToAxisValue(DateTime.Now);

                lock (AddedPoints)
                {
                    AddedPoints.Add((new Point(xValue, maxValue), PointType.DataPoint));
                }

                _dataBuffer.Clear();
            }
        }
        finally
        {
            _duplicateChartRefreshTrigger.Elapsed += ExtractAddedPointOutOfDataBuffer;
        }
    }

    private static readonly ILogger Logger =
        Ralrarex.Common.Logging.Logger<BarOverTimeGraph>.Create();

    /// <summary>
    /// A vertical segment at the point's X from its Y down to zero; a negative Y gives a bar that
    /// hangs below zero.
    /// </summary>
    private static SegmentLine GenerateSegmentLineFromPoint(Point point) => new()
    {
        AX = point.X,
        AY = point.Y,
        BX = point.X,
        BY = 0,
    };

    #endregion Private Methods
}
