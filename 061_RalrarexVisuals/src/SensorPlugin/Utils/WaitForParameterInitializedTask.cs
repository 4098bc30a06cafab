/*
 * Lets a caller await the moment every given device parameter reports initialized. The constructor
 * snapshots the parameters, then either sets the reset event at once or subscribes to the state
 * changes of the uninitialized ones. Each change rechecks all parameters, and once every one is
 * initialized the handler unsubscribes and sets the event. Dispose cancels the token, so pending
 * waits end as cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using MoreLinq;
using Nito.AsyncEx;

namespace Ralrarex.Visuals.SensorPlugin.Utils
{
    public class WaitForParameterInitializedTask : IPreInitializationTask, IDisposable
    {
        private readonly IDeviceParameter[] _parameters;
        private readonly AsyncManualResetEvent _resetEvent;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public WaitForParameterInitializedTask(IEnumerable<IDeviceParameter> parameters)
        {
            _resetEvent = new AsyncManualResetEvent(false);
            _parameters = parameters.ToArray();

            if (InitializationFinished)
            {
                // The event stays set, so this Wait and any later one complete at once.
                _resetEvent.Set();
                return;
            }

            _parameters
                .Where(x => x.IsUninitialized())
                .ForEach(x => { x.VariableStateChanged += ParameterOnVariableStateChanged; });
        }

        public bool InitializationFinished => _parameters.All(x => x.IsInitialized());

        public CancellationToken CancellationToken => _cancellationTokenSource.Token;

        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
            _parameters.ForEach(x => { x.VariableStateChanged -= ParameterOnVariableStateChanged; });
        }

        public Task Wait()
        {
            return _resetEvent.WaitAsync(_cancellationTokenSource.Token);
        }

        private void ParameterOnVariableStateChanged(object sender, IVariableState e)
        {
            // Any single change recomputes over all parameters, so the event is set only after the
            // last parameter is initialized.
            if (!InitializationFinished) return;
            _parameters.ForEach(x => { x.VariableStateChanged -= ParameterOnVariableStateChanged; });
            _resetEvent.Set();
        }
    }
}
