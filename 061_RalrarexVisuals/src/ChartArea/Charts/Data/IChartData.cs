namespace Ralrarex.Visuals.ChartArea.Charts.Data;

/// <summary>
/// Data a chart shows, taken for storing (CSV export): line points or histogram bars.
/// </summary>
public interface IChartData
{
}
