/*
 * Base for tick settings: ticks default to length 8 with the grid off, and subclasses supply tick
 * positions.
 */
using System.Collections.Generic;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public abstract class AxisTickConfigBase : IAxisTickConfig
{
    public int TickLength { get; protected set; } = 8;

    public bool ShowGrid { get; protected set; }

    public abstract IEnumerable<double> GetTickPositions(double minAxisValue, double maxAxisValue);
}
