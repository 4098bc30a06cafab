/*
 * Events in a teach sequence: start, stop, apply, cancel, restart, per-point and air or medium
 * results, and overall success or failure.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;

public enum TeachEvents {
    Started,

    Stopped,

    Applied,

    Canceled,

    TaughtTp1,

    TaughtTp2,

    NotTaughtTp1,

    NotTaughtTp2,

    TaughtAir,

    TaughtMedium,

    Restarted,

    Failed,

    Succeeded,

    SucceededConfigureApply,

    ErrorTp2,

    NotTaughtTp1Tp2,

    Tp1Started,
}
