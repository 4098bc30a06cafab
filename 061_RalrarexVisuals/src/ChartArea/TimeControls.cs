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

    // The names a plugin gives the start time (paused or running) and the time span of the X axis.
    StartTime = IsPaused,
    TimeContract = XAxisMaxRange
}
