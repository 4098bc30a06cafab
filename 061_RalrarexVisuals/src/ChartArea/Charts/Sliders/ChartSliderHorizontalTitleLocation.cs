namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

/// <summary>
/// Which side of a horizontal slider shows its title.
/// </summary>
public enum ChartSliderHorizontalTitleLocation
{
    Left, Right
}
