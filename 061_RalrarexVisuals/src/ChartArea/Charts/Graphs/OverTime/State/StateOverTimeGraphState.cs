/*
 * Immutable description of one drawable state: its display name, its line color, and the integer
 * value that identifies it in the signal.
 */
using System.Windows.Media;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.State;

public class StateOverTimeGraphState
{
    public StateOverTimeGraphState(string name, Color color, int value)
    {
        Name = name;
        Color = color;
        Value = value;
    }

    public string Name { get; }
    public Color Color { get; }
    public int Value { get; }
}
