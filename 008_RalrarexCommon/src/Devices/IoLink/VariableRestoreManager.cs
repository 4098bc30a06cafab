using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// After a write that changed other variables, reads the given variables from the device again
    /// and stamps their sync states, so the sync engine counts them as just read. One instance
    /// serves all sync engines; it counts the restores running, and the engines poll nothing while
    /// any runs.
    /// </summary>
    public class VariableRestoreManager : IVariableRestoreManager
    {
        private static readonly ILogger Logger = Logger<VariableRestoreManager>.Create();

        private int _runningRestores;

        public bool IsRestoring => _runningRestores > 0;

        /// <summary>
        /// A cancelled restore stops before the next variable and does not throw, since the
        /// engine awaits it in an event handler.
        /// </summary>
        public async Task RestoreVariables(IDictionary<ISensorVariable, VariableSyncState> states, CancellationToken cancellationToken)
        {
            Interlocked.Increment(ref _runningRestores);
            try
            {
                await Task.Run(() =>
                {
                    foreach (var pair in states)
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            return;
                        }

                        try
                        {
                            pair.Key.ReadFromDevice();
                        }
                        catch (Exception ex)
                        {
                            Logger.Warning(ex, "Error restoring variable " + pair.Key.Id);
                        }

                        // The engine counts a restored variable as just read.
                        pair.Value.LastUpdate = DateTime.Now;
                    }
                });
            }
            finally
            {
                Interlocked.Decrement(ref _runningRestores);
            }
        }
    }
}
