/*
 * Exposes the concrete PrimaryAxisY class rather than an interface.
 */
using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Charts;

public interface IHavePrimaryAxisY
{
    PrimaryAxisY PrimaryAxisY { get; }
}
