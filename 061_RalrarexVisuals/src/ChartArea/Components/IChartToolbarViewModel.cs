/*
 * Toolbar state for a chart. The Has... flags are settable option switches, apart from
 * HasChartEditor, which is read-only. IsPaused, the zoom flag and the auto-scale and grow-only
 * flags hold mode state, and the four On...Pressed methods take button presses.
 */
using Ralrarex.Common.ViewModels.ItemBindableBase;

namespace Ralrarex.Visuals.ChartArea.Components;

public interface IChartToolbarViewModel : IItemBindable, IDisposable
{
    /// <summary>
    /// Nullable, so a toolbar may carry no editor action.
    /// </summary>
    Action? ShowChartEditorAction { get; set; }

    bool HasChartEditor { get; }

    bool IsPaused { get; set; }

    bool RectangleZoomIsActive { get; set; }

    bool AutoScaleXIsActive { get; set; }

    bool AutoScaleYIsActive { get; set; }
    bool IsVisible { get; set; }

    bool HasPauseOption { get; set; }

    bool HasRectangleZoomOption { get; set; }

    bool HasAutoScaleOptionAxisX { get; set; }

    bool HasAutoScaleOptionAxisY { get; set; }

    bool HasSaveOption { get; set; }

    bool HasResetDataOption { get; set; }

    bool HasGrowOnlyScaleOptionAxisY { get; set; }

    bool GrowOnlyScaleYIsActive { get; set; }

    void OnViewResetPressed();

    void OnSavePressed();

    void OnResetDataPressed();

    void OnChartEditorPressed();
}
