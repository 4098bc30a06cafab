/*
 * Graph whose values read as points and give the Y minimum and maximum within an X range.
 */
using System.Windows;

namespace Ralrarex.Visuals.ChartArea.Charts.Graphs;

public interface INumericGraph
{
    IEnumerable<Point> GetValuesAsPoints();

    Tuple<double, double> GetYMinMax(double rangeXMin, double rangeXMax);
}
