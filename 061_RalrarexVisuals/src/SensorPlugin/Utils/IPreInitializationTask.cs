/*
 * Disposable initialization task with a finished flag, cancellation token and awaitable Wait.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.SensorPlugin.Utils;

public interface IPreInitializationTask : IDisposable {
    bool InitializationFinished { get; }
    CancellationToken CancellationToken { get; }
    Task Wait();
}
