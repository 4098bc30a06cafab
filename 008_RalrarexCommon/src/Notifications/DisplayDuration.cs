namespace Ralrarex.Common.Notifications
{
    /// <summary>
    /// How long a notification stays on screen; Infinite keeps it until dismissed.
    /// </summary>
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
        /// <summary>
        /// The names the plugins give the usual durations.
        /// </summary>
        Short = For5Seconds,
        /// <summary>
        /// The duration a notification gets when none is given (DisplayOptions' default).
        /// </summary>
        Default = For5Seconds,
        Timed = For5Seconds,
        Normal = For5Seconds,
        Medium = For10Seconds,
        Middle = For10Seconds,
        Long = For30Seconds,
        VeryLong = For1Minute,
        /// <summary>
        /// The names the toasts give them: a manual or permanent toast stays until it is closed,
        /// one that only waits for the sender's next notification goes at once.
        /// </summary>
        Manual = Infinite,
        Permanent = Infinite,
        PermanentTillNextNotificationFromSameSender = None,
        OneSecond = For1Second,
        FiveSeconds = For5Seconds,
        TenSeconds = For10Seconds,
        ThirtySeconds = For30Seconds,
        OneMinute = For1Minute,
        FiveMinutes = For5Minutes,
        Seconds3 = For3Seconds,
        /// <summary>
        /// The names plugin 039 gives the three-second duration.
        /// </summary>
        Quick = For3Seconds,
        long3Sec = For3Seconds
    }
}
