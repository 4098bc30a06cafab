/*
 * Supplies hand-chosen tick positions for a given axis range, plus the tick length and whether
 * grid lines show.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IAxisTickConfig
{
    bool ShowGrid { get; }

    int TickLength { get; }

    IEnumerable<double> GetTickPositions(double minAxisValue, double maxAxisValue);
}
