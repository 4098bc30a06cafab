using System;

namespace Ralrarex.Visuals.ChartArea;

/// <summary>
/// The time controls that two charts over time share.
/// </summary>
[Flags]
public enum TimeControls
{
    None = 0,
    IsPaused = 1,
    XAxisMaxRange = 2,
    All = IsPaused | XAxisMaxRange,
    CursorX = 4,
}
