/*
 * Numeric time-based graph drawn in a single WPF color.
 */
using System.Windows.Media;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs.OverTime.Value;

public interface IValueOverTimeGraph : IOverTimeGraph, INumericGraph
{
    Color Color { get; }
}
