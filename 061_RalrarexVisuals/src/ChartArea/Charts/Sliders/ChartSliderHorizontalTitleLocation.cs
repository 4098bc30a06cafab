namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

/// <summary>
/// Which side of a horizontal slider shows its title.
/// </summary>
public enum ChartSliderHorizontalTitleLocation
{
    Left, Right,

    /// <summary>
    /// The location the PLPxx plugin gives the titles of its vertical sliders (only a horizontal
    /// slider's title takes a side).
    /// </summary>
    Center
}
