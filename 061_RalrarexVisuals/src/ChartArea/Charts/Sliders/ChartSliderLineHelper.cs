using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.SeriesXY;

namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

/// <summary>
/// The line of a slider across the chart: a horizontal slider marks a Y value with a constant
/// line (along the scrolling time axis in a chart over time), a vertical slider marks an X value
/// with a cursor line. The line is drawn NormalWidth wide and PressedWidth wide while the thumb
/// is dragged.
/// </summary>
public class ChartSliderLineHelper : IDisposable
{
    private readonly LanneRen _lc;

    public ChartSliderLineHelper(LanneRen lc, ChartSliderConfig config)
    {
        _lc = lc ?? throw new ArgumentNullException(nameof(lc));
        ChartUtils.ExecuteOnUiThread(() =>
        {
            if (config.Orientation == SliderOrientation.Vertical)
            {
                var cursor = new LineSeriesCursor(_lc.ViewXY, config.AssignedAxisX);
                _lc.ViewXY.LineSeriesCursors.Add(cursor);
                Line = cursor;
            }
            else
            {
                var constantLine = new ConstantLine(_lc.ViewXY, config.AssignedScrollingAxisX ?? config.AssignedAxisX,
                    config.AssignedAxisY);
                _lc.ViewXY.ConstantLines.Add(constantLine);
                Line = constantLine;
            }
        });
    }

    /// <summary>
    /// The <see cref="ConstantLine"/> or <see cref="LineSeriesCursor"/> on the chart.
    /// </summary>
    public object Line { get; private set; }

    public double NormalWidth => 2d;

    public double PressedWidth => 3d;

    /// <summary>
    /// The value the line marks, on the Y axis for a constant line and on the X axis for a cursor.
    /// </summary>
    public double Value
    {
        get => Line switch
        {
            ConstantLine constantLine => constantLine.Value,
            LineSeriesCursor cursor => cursor.ValueAtXAxis,
            _ => double.NaN
        };
        set
        {
            switch (Line)
            {
                case ConstantLine constantLine:
                    constantLine.Value = value;
                    break;
                case LineSeriesCursor cursor:
                    cursor.ValueAtXAxis = value;
                    break;
            }
        }
    }

    public bool IsVisible
    {
        get => Line switch
        {
            ConstantLine constantLine => constantLine.Visible,
            LineSeriesCursor cursor => cursor.Visible,
            _ => false
        };
        set
        {
            switch (Line)
            {
                case ConstantLine constantLine:
                    constantLine.Visible = value;
                    break;
                case LineSeriesCursor cursor:
                    cursor.Visible = value;
                    break;
            }
        }
    }

    /// <summary>
    /// Takes the line off the chart.
    /// </summary>
    public void Dispose()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            switch (Line)
            {
                case ConstantLine constantLine:
                    _lc.ViewXY.ConstantLines.Remove(constantLine);
                    constantLine.Dispose();
                    break;
                case LineSeriesCursor cursor:
                    _lc.ViewXY.LineSeriesCursors.Remove(cursor);
                    cursor.Dispose();
                    break;
            }
        });
    }
}
