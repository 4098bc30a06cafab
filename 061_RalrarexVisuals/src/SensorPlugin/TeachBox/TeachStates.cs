/*
 * Steps of a teach sequence plus its succeeded and failed outcomes.
 */
namespace Ralrarex.Visuals.SensorPlugin.TeachBox
{
    public enum TeachStates
    {
        ApplyTeach,
        StartTeach,
        StopTeach,
        TeachTp1,
        TeachTp2,
        TeachAir,
        TeachMedium,
        Succeeded,
        Failed
    }
}
