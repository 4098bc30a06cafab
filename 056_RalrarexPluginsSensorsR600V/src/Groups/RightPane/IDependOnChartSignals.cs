/*
 * A contract for types that accept a chart signal handler through a setter.
 */
using Ralrarex.Visuals.LanneRens.ChartSignalHandler;

namespace Ralrarex.Plugins.Sensors.R600V.Groups.RightPane;

public interface IDependOnChartSignals
{
    void SetHandler(IChartSignalHandler handler);
}
