namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;

/// <summary>
/// Steps of a teach run; Succeeded and Failed end it.
/// </summary>
public enum TeachStates {
    ApplyTeach,
    StartTeach,
    StopTeach,
    TeachTp1,
    TeachTp2,
    TeachAir,
    TeachMedium,
    Succeeded,
    Failed,

    // The names the OGxxx plugin gives the states of its hint texts: before and during a dynamic
    // teach, before each teach point of a two-point teach.
    NotTeached = StartTeach,
    Teaching = StopTeach,
    NotTeached1 = TeachTp1,
    NotTeached2 = TeachTp2,

    // The names the ULxx plugin gives them: waiting for and running a dynamic teach, and the two
    // teach points.
    WaitingForStart = StartTeach,
    Running = StopTeach,
    Tp1 = TeachTp1,
    Tp2 = TeachTp2,
}
