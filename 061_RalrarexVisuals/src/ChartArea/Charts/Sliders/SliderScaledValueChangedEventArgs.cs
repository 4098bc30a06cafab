namespace Ralrarex.Visuals.ChartArea.Charts.Sliders;

/// <summary>
/// The value a slider shows after it has changed, scaled by the slider's factor and offset.
/// </summary>
public class SliderScaledValueChangedEventArgs : EventArgs
{
    public SliderScaledValueChangedEventArgs(double scaledValue)
    {
        ScaledValue = scaledValue;
    }

    public double ScaledValue { get; }
}
