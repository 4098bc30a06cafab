using ElvaRo.WPF.Charting;

namespace Ralrarex.Visuals.ChartArea.Charts;

/// <summary>
/// Exposes the underlying LanneRen control for view-level wiring.
/// </summary>
public interface IHaveLanneRen
{
    LanneRen Lc { get; }
}
