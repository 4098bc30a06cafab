/*
 * Exposes a DayChanged event with DayChangedEventArgs for subscribers.
 */
using System;

namespace Ralrarex.Common.Utils
{
    public interface ISignalDayChanged
    {
        event EventHandler<DayChangedEventArgs> DayChanged;
    }
}
