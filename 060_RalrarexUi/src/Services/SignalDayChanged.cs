/*
 * A one-shot timer waits until just past the next local midnight, raises DayChanged with the new
 * date, then rearms itself for the following midnight.
 */
using System;
using System.Threading;
using Ralrarex.Common.Utils;

namespace Ralrarex.Ui.Services;

/// <summary>
/// Raises DayChanged at each midnight while the program runs.
/// </summary>
public sealed class SignalDayChanged : ISignalDayChanged, IDisposable
{
    private readonly System.Threading.Timer _timer;

    public SignalDayChanged()
    {
        _timer = new System.Threading.Timer(OnMidnight, null, UntilMidnight(), Timeout.InfiniteTimeSpan);
    }

    public event EventHandler<DayChangedEventArgs> DayChanged;

    public void Dispose()
    {
        _timer.Dispose();
    }

    private static TimeSpan UntilMidnight()
    {
        // The extra second makes DateTime.Today already read the new day when the timer fires; at
        // 23:00 the wait is 1 h 0 min 1 s.
        return DateTime.Today.AddDays(1) - DateTime.Now + TimeSpan.FromSeconds(1);
    }

    private void OnMidnight(object state)
    {
        DayChanged?.Invoke(this, new DayChangedEventArgs(DateTime.Today));
        _timer.Change(UntilMidnight(), Timeout.InfiniteTimeSpan);
    }
}
