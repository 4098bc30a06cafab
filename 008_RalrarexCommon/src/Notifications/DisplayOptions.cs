namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// How a notification is shown: how long it stays on screen once it is final, and whether it
    /// goes into the history. An error may be given a duration of its own, such as a task's
    /// notification that ends in its failure.
    /// </summary>
    public class DisplayOptions
    {
        public DisplayOptions(DisplayDuration duration = DisplayDuration.For5Seconds)
            : this(true, duration)
        {
        }

        public DisplayOptions(DisplayDuration duration, DisplayDuration errorDuration)
            : this(true, duration)
        {
            ErrorDuration = errorDuration;
        }

        public DisplayOptions(bool addToHistory, DisplayDuration duration = DisplayDuration.For5Seconds)
        {
            AddToHistory = addToHistory;
            Duration = duration;
            ErrorDuration = duration;
        }

        public bool AddToHistory { get; }

        public DisplayDuration Duration { get; }

        public DisplayDuration ErrorDuration { get; }
    }
}
