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
    /// <summary>
    /// The names the optical sensor plugins give the controls above: the pause of the bound charts
    /// (O500), their time window's duration and scaling (OGxxx).
    /// </summary>
    PauseSwitch = IsPaused,
    Duration = XAxisMaxRange,
    ViewModelDrivenScaling = XAxisMaxRange,

    /// <summary>
    /// The start and stop of the time window, as the PADxx plugin names them: the X axis range.
    /// </summary>
    Start = XAxisMaxRange,
    Stop = XAxisMaxRange,

    // The names a plugin gives the start time (paused or running) and the time span of the X axis.
    StartTime = IsPaused,
    TimeContract = XAxisMaxRange,

    /// <summary>
    /// The names the HOGxxx plugin gives: the time interval of the X axis (its range) and the X
    /// cursor, which the charts bind nowhere.
    /// </summary>
    XAxisTimeInterval = XAxisMaxRange,
    CursorX = 4,

    /// <summary>
    /// The controls the pressure transmitter plugin binds between two charts shown together: all.
    /// </summary>
    GraphVisibility = All
}
