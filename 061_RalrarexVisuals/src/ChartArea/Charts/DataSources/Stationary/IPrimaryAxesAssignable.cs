/*
 * Lets a data source receive the chart's primary X and Y axes.
 */
using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Charts.DataSources.Stationary
{
    public interface IPrimaryAxesAssignable
    {
        void AssignPrimaryAxes(IPrimaryAxisX primaryAxisX, IPrimaryAxisY primaryAxisY);
    }
}
