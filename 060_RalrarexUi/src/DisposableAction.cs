using System;

namespace Ralrarex.Ui;

/// <summary>
/// Runs the action when disposed, once.
/// </summary>
public sealed class DisposableAction : IDisposable
{
    private Action _action;

    public DisposableAction(Action action)
    {
        _action = action;
    }

    public void Dispose()
    {
        System.Threading.Interlocked.Exchange(ref _action, null)?.Invoke();
    }
}
