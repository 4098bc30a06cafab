/*
 * How long a notification stays shown; numeric values follow declaration order, so For3Seconds is
 * 8, not between other durations.
 */
namespace Ralrarex.Common.Notifications
{
    public enum DisplayDuration
    {
        Infinite,
        None,
        For1Second,
        For5Seconds,
        For10Seconds,
        For30Seconds,
        For1Minute,
        For5Minutes,
        For3Seconds,
    }
}
