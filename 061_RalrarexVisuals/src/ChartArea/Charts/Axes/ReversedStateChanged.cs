namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

/// <summary>
/// Tells that an axis has been reversed or turned back.
/// </summary>
public class ReversedStateChanged : EventArgs
{
    public ReversedStateChanged(bool reversed)
    {
        Reversed = reversed;
    }

    public bool Reversed { get; }
}
