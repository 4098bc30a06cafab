using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;
using Ralrarex.Common.Signals;
using ElvaRo.WPF.Charting.Axes;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime;

/// <summary>
/// Base for graphs that collect incoming samples into AddedPoints and draw them on a scrolling time
/// axis when Update runs; subclasses decide how samples become points.
/// </summary>
[SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope",
    Justification = "There is a dispose method.")]
public abstract class OverTimeGraphBase : PropertyChangedBase, IOverTimeGraph
{
    private readonly IOverTimeDataSource _dataSource;
    private bool _valueTooltipIsEnabled;

    protected readonly ElvaRo.WPF.Charting.LanneRen Lc;
    protected readonly AxisX ScrollingAxisX;
    protected readonly IValueAnnotationBehaviour? ValueAnnotationBehaviour;
    /// <summary>
    /// Filled from data-source events and emptied by Update and ResetData on other threads, so
    /// every access locks on this list.
    /// </summary>
    protected readonly List<(Point point, PointType pointType)> AddedPoints = new();

    #region Constructors (1)

    protected OverTimeGraphBase(string title, ElvaRo.WPF.Charting.LanneRen lc,
        AxisX scrollingAxisX, IOverTimeDataSource dataSource, IValueAnnotationBehaviour? valueAnnotationBehaviour)
    {
        Lc = lc ?? throw new ArgumentNullException(nameof(lc));
        Title = title;
        ScrollingAxisX = scrollingAxisX;
        _dataSource = dataSource;
        ValueAnnotationBehaviour = valueAnnotationBehaviour;

        // The handlers are removed again in Dispose; without that the data source would keep this
        // graph alive and keep raising into it.
        _dataSource.SamplingIntervalChanged += DataSource_SamplingIntervalChanged;
        _dataSource.DataAdded += DataSource_DataAdded;
    }

    #endregion Constructors

    public virtual bool ValueTooltipIsEnabled
    {
        get => _valueTooltipIsEnabled;
        set
        {
            // Repeated sets with the same value return early, so Enable or Disable is called only
            // on a real change.
            if (_valueTooltipIsEnabled == value)
                return;

            _valueTooltipIsEnabled = value;
            if (_valueTooltipIsEnabled)
                ValueAnnotationBehaviour?.Enable();
            else
                ValueAnnotationBehaviour?.Disable();
        }
    }

    #region Public Properties

    public string Title { get; }

    public TimeSpan SamplingInterval => _dataSource.SamplingInterval;

    #endregion Public Properties

    #region Public Methods (4)

    public virtual void Dispose()
    {
        _dataSource.SamplingIntervalChanged -= DataSource_SamplingIntervalChanged;
        _dataSource.DataAdded -= DataSource_DataAdded;
        _dataSource.Dispose();
        ValueAnnotationBehaviour?.DisposeValueAnnotation();
    }

    public virtual void ResetData()
    {
        lock (AddedPoints)
        {
            AddedPoints.Clear();
        }
    }

    public abstract void Update();
    #endregion Public Methods

    #region Private Methods (2)

    /// <summary>
    /// Returns points newest first with X as negative seconds before the newest sample. Each
    /// difference is read as a whole time span, so whole minutes are already included; a rise over
    /// the previous value would still be counted as a minute wrap.
    /// </summary>
    protected IEnumerable<Point> GetPointsWithRelativeTimeInSec(IEnumerable<Point> points)
    {
        var minutes = 0;
        double previousSeconds = 0;

        var result = new List<Point>();
        points = points.OrderByDescending(point => point.X);
        foreach (var point in points)
        {
            // Example: differences of 59.5 s and then 61 s read as -59.5 and -61, so values only
            // fall and no extra minute is counted.
            var seconds = GetAxisXValueAsRelativeTimeInSec(point.X);
            seconds -= minutes * 60;
            if (seconds > previousSeconds)
            {
                minutes++;
                seconds -= 60;
            }

            previousSeconds = seconds;
            result.Add(new Point(seconds, point.Y));
        }

        return result;
    }

    protected abstract void DataSource_DataAdded(IOverTimeDataSource sender, IEnumerable<OverTimeGraphData> data);

    private void DataSource_SamplingIntervalChanged(object? sender, SamplingIntervalChangedEventArgs e)
    {
        this.NotifyOfPropertyChange(nameof(SamplingInterval));
    }

    private double GetAxisXValueAsRelativeTimeInSec(double absoluteAxisXValue)
    {
        // Distance of the point from the current scroll position, in axis units, then read back as
        // a time span to get its total seconds.
        var xValueDifferenceFromAxisEnd = ScrollingAxisX.ScrollPosition - absoluteAxisXValue;
        return (ScrollingAxisX.AxisValueToDateTime(xValueDifferenceFromAxisEnd) -
                ScrollingAxisX.AxisValueToDateTime(0)).TotalSeconds * -1;
    }

    #endregion Private Methods
}
