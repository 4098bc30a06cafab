/*
 * Steps of a teach process plus its Succeeded and Failed outcomes.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;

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
}
