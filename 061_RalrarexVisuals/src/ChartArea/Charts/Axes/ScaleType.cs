/*
 * Axis scale kinds; the three besides Default match IChartAxisConfig's Set...AsSupported methods.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public enum ScaleType
{
    Default,
    Linear,
    Logarithmic,
    Normalized
}
