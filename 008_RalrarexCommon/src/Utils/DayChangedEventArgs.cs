using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Carries the date of the day that has just begun.
    /// </summary>
    public class DayChangedEventArgs : EventArgs
    {
        public DayChangedEventArgs(DateTime newDate)
        {
            NewDate = newDate;
        }

        public DateTime NewDate { get; }
    }
}
