namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

/// <summary>
/// Direction of the slider line.
/// </summary>
public enum SliderOrientation
{
    Vertical, Horizontal,

    /// <summary>
    /// The name the PF20x plugin gives a value slider, a horizontal line with its handle at the
    /// right.
    /// </summary>
    Right = Horizontal
}
