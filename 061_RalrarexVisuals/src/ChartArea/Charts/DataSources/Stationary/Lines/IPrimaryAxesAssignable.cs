/*
 * Lets a stationary line source receive a chart's X and Y primary axes.
 */
using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary.Lines;

public interface IPrimaryAxesAssignable
{
    void AssignPrimaryAxes(IPrimaryAxisX primaryAxisX, IPrimaryAxisY primaryAxisY);
}
