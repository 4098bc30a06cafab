/*
 * Orientation of a chart slider, exposed read-only by both slider interfaces.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

public enum SliderOrientation
{
    Vertical, Horizontal,
}
