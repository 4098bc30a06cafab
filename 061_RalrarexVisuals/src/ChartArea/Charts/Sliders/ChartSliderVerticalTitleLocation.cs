/*
 * Where a slider title sits vertically: top, middle or bottom.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

public enum ChartSliderVerticalTitleLocation
{
    Top,
    Middle,
    Bottom
}
