/*
 * Holds parameter changes back as a list of distinct pending variables until a caller commits them
 * through the batch write strategy or reverts them by reading each one back from the device.
 * HandleChangedValue fills the list. WritePendingChanges and RevertPendingChanges both end by
 * emptying it. Each change to the list is reported through CollectionChanged: Add for each new
 * variable, and Reset when the list is cleared.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling;
using Ralrarex.Common.Services.BackgroundTasks;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangeHandling
{
    /// <summary>
    /// Collects changed values instead of writing them; the batch write strategy writes them
    /// together, a revert reads them back from the device.
    /// </summary>
    public class DeferredWriteParameterValueChangeHandler : IDeferredParameterValueChangeHandler
    {
        private readonly IBatchWriteStrategy _batchWriteStrategy;
        private readonly ObservableCollection<ISensorVariable> _pendingChanges = new();

        public DeferredWriteParameterValueChangeHandler(IBatchWriteStrategy batchWriteStrategy)
        {
            _batchWriteStrategy = batchWriteStrategy;
        }

        public event System.EventHandler<NotifyCollectionChangedEventArgs> CollectionChanged;

        public IEnumerable<ISensorVariable> PendingChanges => _pendingChanges;

        public void HandleChangedValue(IDeviceParameter parameter, ISensorVariable variable)
        {
            // A variable already pending is skipped without raising an event, so repeated edits of
            // one variable leave a single entry.
            if (_pendingChanges.Contains(variable))
            {
                return;
            }

            _pendingChanges.Add(variable);
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, variable));
        }

        public async Task WritePendingChanges(StringProgress progress)
        {
            // If the batch write throws, Clear is not reached and the variables stay pending.
            await _batchWriteStrategy.WriteLocallyChangedVariables(progress);
            Clear();
        }

        public Task RevertPendingChanges()
        {
            // The loop runs over a copy, so a change to the list while variables are read back
            // does not break the enumeration.
            foreach (var variable in _pendingChanges.ToList())
            {
                variable.ReadFromDevice();
            }

            Clear();
            return Task.CompletedTask;
        }

        private void Clear()
        {
            _pendingChanges.Clear();
            // Reset carries no items; listeners must re-read PendingChanges, which is now empty.
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
