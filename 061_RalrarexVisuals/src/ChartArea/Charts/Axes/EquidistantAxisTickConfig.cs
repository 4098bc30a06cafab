using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

/// <summary>
///     Manual axis tick configuration class, which customizes tick layout such that all intervals between
///     ticks are of equal width. The tick length and visibility of the grid should be specified. After instantiation, all
///     other
///     tick properties can be used to further customize the tick layout.
/// </summary>
public class EquidistantAxisTickConfig : AxisTickConfigBase
{
    /// <summary>
    ///     Constructs a new manual axis tick configuration class with the specified number of ticks.
    /// </summary>
    /// <param name="numberOfTicks">Specifies number of ticks, which should be present on axis.</param>
    public EquidistantAxisTickConfig(int numberOfTicks) => _numberOfTicks = numberOfTicks;

    /// <summary>
    ///     Constructs a new manual axis tick configuration class with the specified number of ticks.
    /// </summary>
    /// <param name="numberOfTicks">Specifies number of ticks, which should be present on axis.</param>
    /// <param name="showGrid">Specifies, whether the grid line should be shown.</param>
    /// <param name="tickLength">Specifies the length of the tick. </param>
    public EquidistantAxisTickConfig(int numberOfTicks, bool showGrid, int tickLength)
    {
        _numberOfTicks = numberOfTicks;
        ShowGrid = showGrid;
        TickLength = tickLength;
    }

    private readonly int _numberOfTicks;

    public override IEnumerable<double> GetTickPositions(double minAxisValue, double maxAxisValue)
    {
        // Ticks are spread evenly and both ends are included, so numberOfTicks must be at least 2;
        // with 1 the step divides by zero. Example: range 0 to 10 with 5 ticks gives a step of 2.5
        // and ticks 0, 2.5, 5, 7.5, 10.
        var stepSize = (maxAxisValue - minAxisValue) / (_numberOfTicks - 1);
        // The result is lazy: tick values are computed each time the sequence is enumerated.
        return Enumerable.Range(0, _numberOfTicks).Select(index => minAxisValue + (stepSize * index));
    }
}
