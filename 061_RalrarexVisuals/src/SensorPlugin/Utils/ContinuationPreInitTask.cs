/*
 * Wraps a running task as a pre-initialization task with a cancellation token, or chains work to
 * run after another pre-initialization task. When a token is passed in, the object uses it and
 * creates no source. Otherwise it owns a new source, and Dispose cancels it, which cancels any
 * task returned by Wait that is still pending.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.SensorPlugin.Utils;

public class ContinuationPreInitTask : IPreInitializationTask
{
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly Task _task;

    /// <summary>
    /// The continuation runs after the base task's Wait completes, whether it succeeded, failed or
    /// was cancelled, because ContinueWith is given no options. Unwrap flattens the
    /// Task&lt;Task&gt; into one task, and the base task's token is reused.
    /// </summary>
    public ContinuationPreInitTask(IPreInitializationTask baseTask,
        Func<Task, Task> continuation) : this(
        baseTask.Wait().ContinueWith(continuation).Unwrap(), baseTask.CancellationToken)
    {
    }

    public ContinuationPreInitTask(Task task, CancellationToken? cancellationToken = null)
    {
        _task = task;

        if (cancellationToken.HasValue)
        {
            CancellationToken = cancellationToken.Value;
            return;
        }

        _cancellationTokenSource = new CancellationTokenSource();
        CancellationToken = _cancellationTokenSource.Token;
    }

    public bool InitializationFinished => _task.IsCompleted;

    public CancellationToken CancellationToken { get; }

    public Task Wait()
    {
        return _task.WaitAsync(CancellationToken);
    }

    public void Dispose()
    {
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource?.Dispose();
    }
}
