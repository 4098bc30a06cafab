/*
 * Read-write switches for whether the chart toolbar shows and which options it offers: pause,
 * rectangle zoom, per-axis auto-scale, grow-only Y scaling, save and data reset.
 */
namespace Ralrarex.Visuals.ChartArea.Components;

public interface IHaveChartToolbarFunctions {
    bool IsToolbarVisible { get; set; }
    bool HasToolbarPauseOption { get; set; }
    bool HasToolbarRectangleZoomOption { get; set; }
    bool HasToolbarAutoScaleOptionAxisX { get; set; }
    bool HasToolbarAutoScaleOptionAxisY { get; set; }
    bool HasToolbarGrowOnlyScaleOptionAxisY { get; set; }
    bool HasToolbarSaveOption { get; set; }
    bool HasToolbarResetDataOption { get; set; }
}
