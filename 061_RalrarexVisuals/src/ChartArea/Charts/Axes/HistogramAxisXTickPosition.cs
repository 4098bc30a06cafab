/*
 * Chooses whether histogram X-axis ticks sit centered on the bars or between them;
 * IChartFactory.CreateHistogram takes it.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public enum HistogramAxisXTickPosition
{
    CenteredOnBars,
    BetweenBars
}
