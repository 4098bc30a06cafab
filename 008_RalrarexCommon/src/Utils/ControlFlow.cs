/*
 * Helpers for calls guarded by type or by null, and for running work after a delay or on a
 * background task. CallDelayed runs an action once, after the given time, on a thread-pool thread
 * of a System.Timers.Timer. Async runs a function in the background with an optional timeout and
 * reports its result through the synchronization context that is current at the call.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Timer = System.Timers.Timer;

namespace Ralrarex.Common.Utils
{
    [Obsolete]
    public static class ControlFlow
    {
        public static void AsIf<T>(this object value, Action<T> action) where T : class
        {
            if (value is T t) action(t);
        }

        public static void IfNotNull<T>(this T value, Action<T> action)
        {
            if (value != null) action(value);
        }

        [Obsolete]
        public static void CallDelayed(double ms, Action action)
        {
            var myTimer = new System.Timers.Timer(ms);
            myTimer.Enabled = false;
            // Stopping and disposing the timer before running the action makes it fire only once.
            myTimer.Elapsed += (sender, args) =>
            {
                myTimer.Stop();
                myTimer.Dispose();
                action?.Invoke();
            };
            myTimer.Enabled = true;
        }

        [Obsolete]
        public static void Async(Func<CancellationToken, bool> asyncFunc, Action<bool> syncFinishedAction = null,
            int timeout = -1)
        {
            var cts = new CancellationTokenSource();
            var ct = cts.Token;
            var taskSuccessOk = false;
            Task.Run(() =>
            {
                // The default timeout of -1 makes Wait block without limit. On timeout the token
                // is cancelled and the finished action gets false, even if the function later
                // succeeds; the function keeps running unless it checks the token.
                // FromCurrentSynchronizationContext throws InvalidOperationException when the
                // calling thread has no synchronization context.
                if (!Task.Run(() => { taskSuccessOk = asyncFunc?.Invoke(ct) ?? false; }).Wait(timeout))
                    cts.Cancel();
            }).ContinueWith(t =>
                {
                    if (ct.IsCancellationRequested) syncFinishedAction?.Invoke(false);
                    else syncFinishedAction?.Invoke(taskSuccessOk);
                }, CancellationToken.None, TaskContinuationOptions.None,
                TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
