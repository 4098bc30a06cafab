/*
 * Exposes the concrete PrimaryAxisX class rather than an interface.
 */
using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Charts;

public interface IHavePrimaryAxisX
{
    PrimaryAxisX PrimaryAxisX { get; }
}
