/*
 * Read-only view of a primary axis's minimum and maximum values. Each property reads the axis at
 * the moment it is accessed, so values always reflect the axis's current state rather than a
 * snapshot.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public class AxisRanges
{
    private readonly IPrimaryAxis _primaryAxis;

    public AxisRanges(IPrimaryAxis primaryAxis)
    {
        _primaryAxis = primaryAxis;
    }

    public double ActualMinimum => _primaryAxis.ActualMinimum;

    public double ActualMaximum => _primaryAxis.ActualMaximum;

    /// <summary>
    /// Null when no user bound is set; the code-configured bounds below are never null.
    /// </summary>
    public double? ConfiguredMinimumByUser => _primaryAxis.ConfiguredMinimumByUser;

    public double? ConfiguredMaximumByUser => _primaryAxis.ConfiguredMaximumByUser;

    public double ConfiguredMinimumByCode => _primaryAxis.ConfiguredMinimumByCode;

    public double ConfiguredMaximumByCode => _primaryAxis.ConfiguredMaximumByCode;

    public double ActiveConfiguredMinimum => _primaryAxis.ActiveConfiguredMinimum;

    public double ActiveConfiguredMaximum => _primaryAxis.ActiveConfiguredMaximum;
}
