/*
 * Events a teach sequence can raise, from start and stop through taught outcomes to restarted and
 * failed.
 */
namespace Ralrarex.Visuals.SensorPlugin.TeachBox
{
    public enum TeachEvents
    {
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
        Failed
    }
}
