using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Common.Services.Timer
{
    /// <summary>
    /// Runs a show action after a delay and its hide action when disposed. Disposed before the delay
    /// is over, nothing is shown or hidden; once shown, the hide waits until the show has lasted at
    /// least the minimum duration.
    /// </summary>
    public sealed class Scope : IDisposable
    {
        private readonly Action _hide;
        private readonly int _minDurationMs;
        private readonly object _lock = new object();
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private Stopwatch _shownSince;
        private bool _disposed;

        public Scope(Action show, Action hide, int delayMs = 0, int minDurationMs = 0)
        {
            _hide = hide;
            _minDurationMs = minDurationMs;

            if (delayMs <= 0)
            {
                Show(show);
                return;
            }

            Task.Delay(delayMs, _cancellation.Token).ContinueWith(_ => Show(show),
                TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        public void Dispose()
        {
            Stopwatch shownSince;
            lock (_lock)
            {
                if (_disposed)
                {
                    return;
                }

                _disposed = true;
                _cancellation.Cancel();
                shownSince = _shownSince;
            }

            if (shownSince == null)
            {
                return;
            }

            var remaining = _minDurationMs - (int)shownSince.ElapsedMilliseconds;
            if (remaining > 0)
            {
                Task.Delay(remaining).ContinueWith(_ => _hide());
            }
            else
            {
                _hide();
            }
        }

        private void Show(Action show)
        {
            lock (_lock)
            {
                if (_disposed)
                {
                    return;
                }

                _shownSince = Stopwatch.StartNew();
            }

            show();
        }
    }
}
