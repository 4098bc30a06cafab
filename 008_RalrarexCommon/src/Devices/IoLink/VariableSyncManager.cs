/*
 * Owns one sync engine per registered sensor and polls them from a background loop. The
 * constructor starts the loop, which about once a second takes a snapshot of engines whose sensor
 * is operational and awaits their TriggerUpdate one after another. Dispose cancels the loop;
 * deregistration removes and disposes a single engine.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Devices.IoLink
{
    public sealed class VariableSyncManager : IDisposable, IVariableSyncManager
    {
        private static readonly ILogger Logger = Logger<VariableSyncManager>.Create();

        private readonly CancellationTokenSource _cancellationTokenSource = new();
        private readonly IVariableRestoreManager _variableRestoreManager;
        private readonly ConcurrentDictionary<ISensor, IVariableSyncEngine> _syncEngines = new();

        public VariableSyncManager(IVariableRestoreManager variableRestoreManager)
        {
            _variableRestoreManager = variableRestoreManager;

            _cancellationTokenSource.Token.ThrowIfCancellationRequested();
            // The loop starts as soon as the manager exists and is not awaited.
            _ = Task.Run(CyclicUpdateTask);
        }

        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }

        public void RegisterSensor(ISensor ioLinkSensor)
        {
            // Registration is creating the engine on first lookup; the engine itself is discarded
            // here.
            GetSyncEngine(ioLinkSensor);
        }

        public void DeregisterSensor(ISensor ioLinkSensor)
        {
            if (ioLinkSensor == null)
            {
                throw new ArgumentNullException(nameof(ioLinkSensor));
            }

            if (_syncEngines.ContainsKey(ioLinkSensor))
            {
                if (_syncEngines.TryRemove(ioLinkSensor, out var syncEngine))
                {
                    Logger.Info("Deregister " + ioLinkSensor.Identity.UniqueId);

                    // Disposal stops the engine's further reads and unsubscribes it from the
                    // sensor's events.
                    if (syncEngine is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
        }

        public IVariableSyncEngine GetSyncEngine(ISensor ioLinkSensor)
        {
            if (ioLinkSensor == null)
            {
                throw new ArgumentNullException(nameof(ioLinkSensor));
            }

            // Engines are created lazily, so any lookup of an unknown sensor also registers it and
            // logs the registration.
            if (!_syncEngines.ContainsKey(ioLinkSensor))
            {
                Logger.Info("Register " + ioLinkSensor.Identity.UniqueId);
                var syncEngine = new VariableSyncEngine(ioLinkSensor, _variableRestoreManager);
                _syncEngines.TryAdd(ioLinkSensor, syncEngine);
            }

            return _syncEngines[ioLinkSensor];
        }

        private async Task CyclicUpdateTask()
        {
            while (!_cancellationTokenSource.Token.IsCancellationRequested)
            {
                var engines = new List<IVariableSyncEngine>();
                // A copy is taken each pass so sensors registered or removed while updating do not
                // change the list being walked; sensors that are not operational are skipped.
                engines.AddRange(_syncEngines.Where(s => s.Key.IsOperational).Select(v => v.Value));

                foreach (var engine in engines)
                {
                    await engine.TriggerUpdate();
                }

                if (_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    return;
                }

                // The delay ignores the token, so the loop can end up to about a second after
                // Dispose.
                await Task.Delay(1000);
            }
        }
    }
}
