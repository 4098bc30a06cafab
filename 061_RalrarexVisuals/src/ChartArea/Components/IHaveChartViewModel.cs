/*
 * Gives read access to a chart view model; out on TChart makes the interface covariant.
 */
namespace Ralrarex.Visuals.ChartArea.Components;

public interface IHaveChartViewModel<out TChart> {
    TChart ChartVm { get; }
}
