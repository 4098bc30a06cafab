namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// How a notification is shown: how long it stays on screen once it is final, and whether it
    /// goes into the history.
    /// </summary>
    public class DisplayOptions
    {
        public DisplayOptions(DisplayDuration duration = DisplayDuration.For5Seconds)
            : this(true, duration)
        {
        }

        public DisplayOptions(bool addToHistory, DisplayDuration duration)
        {
            AddToHistory = addToHistory;
            Duration = duration;
        }

        public bool AddToHistory { get; }

        public DisplayDuration Duration { get; }
    }
}
