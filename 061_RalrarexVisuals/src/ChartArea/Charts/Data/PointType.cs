/*
 * Tells real data points apart from artificial points in chart data.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Data;

public enum PointType
{
    DataPoint,
    ArtificialPoint
}
