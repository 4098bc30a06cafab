using System.Windows.Media;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

/// <summary>
/// Settings that a single slider and a range slider share. The chart and axes are assigned by the
/// chart that the slider is added to.
/// </summary>
public abstract class ChartSliderConfigBase
{
    public SliderOrientation Orientation { get; set; }

    public Color Color { get; set; } = SensorPlugin.SignalColors.SliderColor;

    /// <summary>
    /// Shown only while the condition is fulfilled; null for always.
    /// </summary>
    public IVisibilityCondition VisibilityCondition { get; set; }

    /// <summary>
    /// A read-only slider shows its value but has no thumb to drag.
    /// </summary>
    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Keeps the slider inside the visible axis range when the range changes.
    /// </summary>
    public bool KeepSliderInChartRange { get; set; }

    /// <summary>
    /// Bounds of the value the user can set; null for none.
    /// </summary>
    public double? MinRange { get; set; }

    public double? MaxRange { get; set; }

    public LanneRen AssignedChart { get; set; }

    public PrimaryAxisX AssignedAxisX { get; set; }

    public PrimaryAxisY AssignedAxisY { get; set; }

    /// <summary>
    /// The scrolling time axis of a chart over time, along which a horizontal slider's line runs;
    /// null in a chart that does not scroll.
    /// </summary>
    public AxisX AssignedScrollingAxisX { get; set; }
}
